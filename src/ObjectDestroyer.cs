using UnityEngine;

public class ObjectDestroyer : MonoBehaviour {

    // Update is called once per frame
	void Update () {
        double posy = Camera.main.WorldToViewportPoint(transform.position).y;
        // Viewport y is measured in screen heights, so this is ten screens below the bottom edge.
        if (posy < -10)
        {
            Destroy(gameObject);
        }
	}
}
