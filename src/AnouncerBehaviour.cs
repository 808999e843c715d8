/*
 * Shows the start countdown while the game runs. It counts down from SceneLogic.StartTime, shows
 * "GO!", then removes itself. While paused it stops its stopwatch and blanks the text.
 */
using UnityEngine;

public class AnouncerBehaviour : MonoBehaviour {
	SceneLogic Scene;
	System.Diagnostics.Stopwatch timer;
	double startTime;

	// Use this for initialization
	void Start () {
		Scene = GameObject.FindGameObjectWithTag("SceneLogic").GetComponent<SceneLogic>();
		guiText.fontSize = (int)Scene.SceneHeight / 8;
		startTime = Scene.StartTime;
		timer = new System.Diagnostics.Stopwatch();
		timer.Start();
	}
	
	// Update is called once per frame
	void Update () {
		if (!Scene.IsPaused){
			if(!timer.IsRunning){
				timer.Start();
			}
			// Elapsed.Seconds is whole seconds; with startTime 3 this shows 3, 2, 1, then "GO!"
			// during the fourth second, and destroys the object from 4 seconds on.
			if(timer.Elapsed.Seconds <= startTime){
				if (timer.Elapsed.Seconds != startTime){
					guiText.text = (startTime - timer.Elapsed.Seconds).ToString();
				}else{
					guiText.text = "GO!";
				}
			}else{
				Destroy(gameObject);
			}
		}else{
			timer.Stop();
			guiText.text = "";
		}
	}
}
