/*
 * Shows a countdown, then loads the next stage. Start spawns the text prefab and starts a
 * stopwatch. Each Update writes the remaining seconds into every GUIText under that prefab, sized
 * to the screen height. Once maxTime seconds have passed it loads the scene named "Stage " plus
 * the current level plus one. Dispose removes the text and stops the timer.
 */
using UnityEngine;
using System.Diagnostics;

public class NextLevelDisplayer : MonoBehaviour {
    public int maxTime;
    public GameObject text;
    private Stopwatch timer;

    private GameObject instantiatedText;
    private GUIText[] texts;
	// Use this for initialization
	void Start () {
        instantiatedText = (GameObject)Instantiate(text, new Vector2(0.02f, 1),Quaternion.Euler(new Vector3(0,0,0)));
        timer = new Stopwatch();
        timer.Start();
        texts = instantiatedText.GetComponentsInChildren<GUIText>();
	}
	
	// Update is called once per frame
	void Update () {
        // Elapsed.Seconds is the 0 to 59 seconds component of the elapsed time.
        int second = timer.Elapsed.Seconds;
        foreach (var tex in texts)
        {
            tex.text = "Next level in: " + (maxTime - second)+"s";
            tex.fontSize = Screen.height / 18;
        }
        if (second >= maxTime)
        {
            navigateToNext();
        }
	}

    private void navigateToNext()
    {
        // Any exception from the lookup, the parse of Level or the load is caught and ignored.
        try
        {
            var scene = GameObject.FindGameObjectWithTag("SceneLogic").GetComponent<SceneLogic>();
            var level = int.Parse(scene.Level) + 1;
            Application.LoadLevel("Stage " + level);
        }
        catch
        {
            //its the end of the game
        }
    }

    public void Dispose()
    {
        Destroy(instantiatedText);
        timer.Stop();
    }
}
