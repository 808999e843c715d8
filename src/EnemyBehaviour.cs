/*
 * Removes an enemy with a pop effect and reports the reason to SceneLogic. Update explodes it as
 * "fell" once it drops below the bottom of the view, costing three candies, or as "cleanup" once
 * the game is over, which plays no sound; Explode("killed") subtracts one enemy. CollisionCount
 * counts hits from anything not tagged Ammo.
 */
using UnityEngine;

public class EnemyBehaviour : MonoBehaviour {
    public AudioClip PopSound;
    public float PopVolume;
    public GameObject Pop;
    [HideInInspector]
    public float CollisionCount;
    private SceneLogic Scene;
	// Use this for initialization
	void Start () {
        Scene = GameObject.FindGameObjectWithTag("SceneLogic").GetComponent<SceneLogic>();
        CollisionCount = 0;
	}
	
	// Update is called once per frame
	void Update () {
        double posy = Camera.main.WorldToViewportPoint(transform.position).y;
        if (posy < 0 && !Scene.IsGameOver)
        {
            Explode("fell");
        }
        if (Scene.IsGameOver)
        {
            Explode("cleanup");
        }
    }

    public void Explode(string method)
    {
        // Destroy takes effect after the current frame, so transform is still readable for placing
        // the pop below.
        Destroy(gameObject);
        var boom = (GameObject)Instantiate(Pop, transform.position, transform.rotation);
        Destroy(boom, 1f);
        if (method == "fell")
        {
            Scene.SubtractCandy(3);
        }
        if (method == "killed")
        {
            Scene.SubtractEnemy();
        }
        if (PopSound != null && method != "cleanup")
        {
            Vector3 pos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f));
            AudioSource.PlayClipAtPoint(PopSound, pos, PopVolume / 100);
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag != "Ammo")
        {
            CollisionCount++;
        }
    }
}
