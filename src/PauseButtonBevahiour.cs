/*
 * Toggles the scene's pause on click unless SceneLogic reports an open popup, and tracks the state
 * in its own IsPaused flag. Pause and UnPause only swap the sprite and are not called from the
 * click handler.
 */
using UnityEngine;

public class PauseButtonBevahiour : MonoBehaviour {
    public Sprite pause;
    public Sprite unPause;
    private SpriteRenderer sprite;
    private SceneLogic Scene;
    private bool IsPaused;
// Use this for initialization
	void Start () {
        Scene = GameObject.FindGameObjectWithTag("SceneLogic").GetComponent<SceneLogic>();
        sprite = gameObject.GetComponent<SpriteRenderer>();
        sprite.sprite = pause;
        IsPaused = false;
	}
    public void Pause()
    {
        sprite.sprite = unPause;
    }

    public void UnPause()
    {
        sprite.sprite = pause;
    }

    void OnMouseDown()
    {
        if (Scene.popupCount <= 0)
        {
            if (IsPaused)
            {
                Scene.Unpause();
                IsPaused = false;
            }
            else
            {
                Scene.Pause();
                IsPaused = true;
            }
        }
    }
}
