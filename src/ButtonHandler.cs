/*
 * Handles the back (Escape) key in order of priority. If the game is over it loads the main menu;
 * otherwise an open "GotIt" popup is closed. When a back popup is set, the first press opens it
 * and the second press unpauses and leaves. Without a back popup, BackScene is loaded, or an exit
 * ad is shown for "QUIT".
 */
using UnityEngine;

public class ButtonHandler : MonoBehaviour {
	public GameObject BackButtonPopup;
	public string BackScene;
	GameObject instantiatedPop;
	SceneLogic Scene;

	[HideInInspector]
	public bool isShowingPopup;

	// Use this for initialization
	void Start () {
		isShowingPopup = false;
		// Scenes without a SceneLogic object leave Scene null; the empty catch absorbs the failed
		// lookup.
		try{
			Scene = GameObject.FindGameObjectWithTag("SceneLogic").GetComponent<SceneLogic>();
		}catch{
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){
			if (Scene != null){
				if (Scene.IsGameOver){
					Application.LoadLevel("Main Menu");
					return;
				}
			}

			GameObject GOGotIt = GameObject.FindGameObjectWithTag("GotIt");
			if (GOGotIt != null){
				GOGotIt.GetComponent<SceneNavigation>().ClosePopUp();
				return;
			}

			if (BackButtonPopup != null) {
				Vector2 pos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f,0.5f));
				if(!isShowingPopup){
					instantiatedPop = Instantiate(BackButtonPopup, pos, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
					isShowingPopup = true;
					// Scene is dereferenced here without a null check, so a back popup needs a
					// SceneLogic in the scene.
					Scene.AddPopup();
				}else{
					Scene.Unpause();
					Application.LoadLevel("Main Menu");
				}
			}else{
				if(BackScene == "QUIT"){
					StartAppAdShower.ShowExitAd();
				}else{
				Application.LoadLevel(BackScene);
				}
			}
		}
	}
}
