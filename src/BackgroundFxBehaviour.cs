/*
 * Moves a background effect at a constant velocity set from XForce and YForce. Each frame it
 * checks the viewport position only along the directions of travel. Once the object passes an
 * edge, it moves it just beyond the opposite edge at a random spot, so the effect loops endlessly.
 */
using UnityEngine;

public class BackgroundFxBehaviour : MonoBehaviour {

	public float XForce;
	public float YForce;

	// Use this for initialization
	void Start () {
		Vector2 force = new Vector2(XForce, YForce);
		gameObject.rigidbody2D.velocity = force;
	}

	void Update (){
		if (YForce > 0) {
			double y = Camera.main.WorldToViewportPoint(transform.position).y;
			if (y > 1){
				resetAtBottom();
			}
		}
		
		if (YForce < 0) {
			double y = Camera.main.WorldToViewportPoint(transform.position).y;
			if (y < 0){
				resetAtTop();
			}
		}
		
		if (XForce > 0) {
			double x = Camera.main.WorldToViewportPoint(transform.position).x;
			if (x > 1){
				// Moving right and past the right edge, so it re-enters from the left.
				resetAtLeft();
			}
		}
		
		if (XForce < 0) {
			double x = Camera.main.WorldToViewportPoint(transform.position).x;
			if (x < 0){
				resetAtRight();
			}
		}
	}

	//This function could also belong to a manager class.
	void resetAtBottom() {
		// Random.Range with int arguments returns 0 to 99, so randX ends up between 0 and 0.99.
		float randX = Random.Range(0, 100);
		randX = randX / 100f;
		// For randX 0.4 the new viewport point is (0.4, -0.21); the depth below the edge grows
		// with randX, which staggers the effects so they do not re-enter in a line.
		Vector2 pos = Camera.main.ViewportToWorldPoint(new Vector2(randX, -0.01f - randX / 2));
		transform.position = pos;
	}

	void resetAtLeft() {
		float randX = Random.Range(0, 100);
		randX = randX / 100f;
		Vector2 pos = Camera.main.ViewportToWorldPoint(new Vector2(-0.01f-randX / 2, randX));
		transform.position = pos;
	}

	void resetAtRight() {
		float randX = Random.Range(0, 100);
		randX = randX / 100f;
		Vector2 pos = Camera.main.ViewportToWorldPoint(new Vector2(1.01f+randX / 2, randX));
		transform.position = pos;
	}

	void resetAtTop() {
		float randX = Random.Range(0, 100);
		randX = randX / 100f;
		Vector2 pos = Camera.main.ViewportToWorldPoint(new Vector2(randX, 1.01f+ randX/2));
		transform.position = pos;
	}
}
