/*
 * Hides or shows every active sprite renderer and 2D collider on this object and its children
 * together, starting hidden in Start. ShowHide toggles between the two using the hidden flag,
 * which only HideChildren and ShowChildren set.
 */
using UnityEngine;

public class DefaultHide : MonoBehaviour {
    private bool hidden = false;
	// Use this for initialization
	void Start () {
        HideChildren();
	}
	
    public void ShowHide()
    {
        if(hidden)
        {
            ShowChildren();
        }
        else
        {
            HideChildren();
        }
    }

    public void HideChildren()
    {
        foreach(SpriteRenderer r in gameObject.GetComponentsInChildren<SpriteRenderer>())
        {
            r.enabled = false;
        }
        // Colliders go off with the sprites so hidden parts cannot be clicked or hit.
        foreach (Collider2D c in gameObject.GetComponentsInChildren<Collider2D>())
        {
            c.enabled = false;
        }
        hidden = true;
    }

    public void ShowChildren()
    {
        foreach (SpriteRenderer r in gameObject.GetComponentsInChildren<SpriteRenderer>())
        {
            r.enabled = true;
        }
        foreach (Collider2D c in gameObject.GetComponentsInChildren<Collider2D>())
        {
            c.enabled = true;
        }
        hidden = false;
    }
}
