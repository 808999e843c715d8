/*
 * Shows and toggles the sound setting stored under the Sound key in PlayerPrefs, where 100 means
 * on and 0 off. The button sprite and AudioListener.volume are kept in step with it.
 */
using UnityEngine;

public class SoundButtonBehaviour : MonoBehaviour {

    public Sprite Sound;
    public Sprite NoSound;
    SpriteRenderer sprite;

    void Start()
    {
	    sprite = this.gameObject.GetComponent<SpriteRenderer>();
        int sound = PlayerPrefs.GetInt("Sound", -1);
        // -1 means no key yet, so sound is stored as on and the on sprite shown. Any other stored
        // value besides 100 and 0 leaves the sprite unchanged.
        if (sound == -1)
        {
            PlayerPrefs.SetInt("Sound", 100);
            sprite.sprite = Sound;
        }

        if (sound == 100)
        {
            sprite.sprite = Sound;
            AudioListener.volume = 1.0f;
        }

        if (sound == 0)
        {
            sprite.sprite = NoSound;
            AudioListener.volume = 0.0f;
        }
    }

    void  OnMouseDown() 
    {
        // Any value other than 100 counts as off here, so a click turns sound on.
        int sound = PlayerPrefs.GetInt("Sound");
        if (sound == 100)
        {
            PlayerPrefs.SetInt("Sound", 0);
            sprite.sprite = NoSound;
            AudioListener.volume = 0.0f;
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 100);
            sprite.sprite = Sound;
            AudioListener.volume = 1.0f;
        }
    }
}
