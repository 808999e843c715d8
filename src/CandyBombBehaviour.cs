/*
 * Lets the player drag a candy bomb and release it. A drag starts only while the game has started
 * and is not paused, and the bomb follows the pointer. On release it bursts into four ammo pieces,
 * tells SceneLogic it was used and may spawn another, then destroys itself.
 */
using UnityEngine;

public class CandyBombBehaviour : MonoBehaviour {
	bool dragging;
	Vector2 mousePos;
	SceneLogic Scene;
	public GameObject[] Ammo;

	// Use this for initialization
	void Start () {
		Scene = GameObject.FindGameObjectWithTag("SceneLogic").GetComponent<SceneLogic>();
	}

	void OnMouseDown(){
		if(!Scene.IsPaused & Scene.HasGameStarted){
			dragging = true;
		}
	}

	// Update is called once per frame
	void Update () {
		if (dragging){
			mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);	
			transform.position = mousePos;
		}
	}

	void OnMouseUp(){
		if (dragging){
			dragging = false;
			
			// The four pieces fan out with x velocities of -40, -20, 20 and 40, all falling at 20,
			// with alternating spin.
			GameObject ammo1 = Instantiate(Ammo[0], transform.position, transform.rotation) as GameObject;
			ammo1.rigidbody2D.velocity = new Vector2(-40, -20);
			ammo1.rigidbody2D.angularVelocity = 750;
			
			GameObject ammo2 = Instantiate(Ammo[1], transform.position, transform.rotation) as GameObject;
			ammo2.rigidbody2D.velocity = new Vector2(-20, -20);
			ammo2.rigidbody2D.angularVelocity = -750;
			
			GameObject ammo3 = Instantiate(Ammo[2], transform.position, transform.rotation) as GameObject;
			ammo3.rigidbody2D.velocity = new Vector2(20, -20);
			ammo3.rigidbody2D.angularVelocity = 750;
			
			// Reuses Ammo[2], so the array needs only three entries.
			GameObject ammo4 = Instantiate(Ammo[2], transform.position, transform.rotation) as GameObject;
			ammo4.rigidbody2D.velocity = new Vector2(40, -20);
			ammo4.rigidbody2D.angularVelocity = -750;

			// Consume is called before the spawn check, so the check sees the bomb as already
			// used.
			Scene.ConsumeCandyBomb();
			Scene.CheckCandyBombSpawn();

			Destroy(gameObject);
		}
	}
}
