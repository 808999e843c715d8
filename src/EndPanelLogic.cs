/*
 * Builds the end-of-level panel. Start spawns the EndPanel prefab at the view centre, then uses
 * SceneLogic.GameOverState to hide the lose heading and draw the score on a win, or to hide the
 * next button, win heading and score otherwise. It then draws the saved per-level highscore and
 * two bomb counters by spawning one Nums digit prefab per character at tagged placeholder
 * positions. The tag lookups find objects in the panel that was just instantiated.
 */
using UnityEngine;

public class EndPanelLogic : MonoBehaviour {
    public GameObject EndPanel;
    private SceneLogic Scene;
    public GameObject[] Nums;
	// Use this for initialization
	void Start () {
        Scene = GameObject.FindGameObjectWithTag("SceneLogic").GetComponent<SceneLogic>();
        Vector2 newPos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f));
        Instantiate(EndPanel, newPos, Quaternion.Euler(new Vector3(0, 0, 0)));

        // Any state other than "win" is handled as a loss.
        if (Scene.GameOverState == "win")
        {
            var loseHeading = GameObject.FindGameObjectWithTag("LoseHeading");
            loseHeading.SetActive(false);
            CreateScoreText("PanelScorePlaceholder", Scene.Score+"");
        }
        else
        {
            var nextButton = GameObject.FindGameObjectWithTag("EndPanelNext");
            nextButton.SetActive(false);
            var winHeading = GameObject.FindGameObjectWithTag("WinHeading");
            winHeading.SetActive(false);
            var panelScore = GameObject.FindGameObjectWithTag("PanelScore");
            panelScore.SetActive(false);
        }
        // Key is HIGHSCORE followed by the level; a never-saved key reads as 0.
        var highscore = PlayerPrefs.GetInt("HIGHSCORE" + Scene.Level);
        CreateScoreText("PanelHighscorePlaceholder", highscore + "");
        CreateScoreTextSmall("PanelCreepsPlaceholder", Scene.CandyBombKillsEarned + "");
        CreateScoreTextSmall("PanelBombPlaceholder", Scene.CandyBombsEarned + "");
    }

    private void CreateScoreText(string placeHolder, string number)
    {
        var pos = 0;
        float totalSize = 0;
        // Multi-digit numbers are shifted left by their digit count. Example: "123" puts digits at
        // x-3, x and x+3, while a single digit sits on the placeholder.
        if (number.Length > 1)
        {
            totalSize = number.Length;
        }
        foreach (char n in number.Trim())
        {
            // Every character must be a digit; int.Parse throws on anything else, such as a minus
            // sign.
            int num = int.Parse(n + "");
            var newPos = GameObject.FindGameObjectWithTag(placeHolder).transform.position;
            float thisNumPos = pos * 3;
            newPos.x = newPos.x - totalSize + thisNumPos;
            GameObject tempText = Instantiate(Nums[num], newPos, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
            tempText.transform.localScale = new Vector2(7, 7);
            pos++;
        }
    }
    private void CreateScoreTextSmall(string placeHolder, string number)
    {
        var pos = 0;
        float totalSize = 0;
        if (number.Length > 1)
        {
            totalSize = number.Length;
        }
        foreach (char n in number.Trim())
        {
            int num = int.Parse(n + "");
            var newPos = GameObject.FindGameObjectWithTag(placeHolder).transform.position;
            // Half the spacing of CreateScoreText with the same left shift, so "12" lands at x-2
            // and x-0.5.
            float thisNumPos = pos * 1.5f;
            newPos.x = newPos.x - totalSize +thisNumPos;
            GameObject tempText = Instantiate(Nums[num], newPos, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
            tempText.transform.localScale = new Vector2(4, 4);
            pos++;
        }
    }
}
