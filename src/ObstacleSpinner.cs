using UnityEngine;

public class ObstacleSpinner : MonoBehaviour {
    public float AngularVelocity;
	// Use this for initialization
	void Start () {
        // Set once, in degrees per second; collisions may change it afterwards.
        rigidbody2D.angularVelocity = AngularVelocity;
	}
}
