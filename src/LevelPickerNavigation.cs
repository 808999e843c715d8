/*
 * Turns a click on this object into a level-select page change: Direction "LEFT" goes back a page,
 * "RIGHT" goes forward, and any other value does nothing.
 */
using UnityEngine;

public class LevelPickerNavigation : MonoBehaviour {
    public string Direction;
    LevelManagerBehaviour LevelManager;
	// Use this for initialization
	void Start () {
        LevelManager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManagerBehaviour>();
	}
	
	void OnMouseDown()
    {
        if (Direction == "LEFT")
        {
            LevelManager.GotoPreviousRange();
        }
        if (Direction == "RIGHT")
        {
            LevelManager.GotoNextRange();
        }
    }
}
