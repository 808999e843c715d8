/*
 * Aims and fires a cannon that the player drags with the mouse. Start places it by viewport
 * coordinates, spawns a hidden aiming arrow and turns MaxDistance and VelocityRatio from inspector
 * values into screen-scaled numbers. While a drag is active, Update turns the cannon and arrow
 * toward the pointer and tints the arrow by drag length. OnMouseUp then launches a random Ammo
 * prefab toward the pointer at a speed proportional to that clamped length, spends one candy
 * through SceneLogic and plays the fire, sound and smoke effects. Both mouse handlers do nothing
 * while the scene is paused.
 */
using UnityEngine;

public class CannonBehaviour : MonoBehaviour {
    private bool dragging = false;
    public float XPos;
    public float YPos;
    private float velocityY = 0;

    public GameObject[] Ammo;
    public GameObject Indicator;
    public GameObject Crosshair;
    public Material IndicatorMaterial;

    public float VelocityRatio;
    public float MaxDistance;
    private Vector3 mouseDownPos;
    private Vector2 mouseUpPos;
    private GameObject arrow;
    private SpriteRenderer arrowRenderer;
    private LineRenderer line;
    private GameObject crosshair;
    public GameObject CannonFire;
    public AudioClip SoundEffect;
    public float Volume;
    private SceneLogic Scene;

	//Use this for initialization
	void Start () {
        // Placement is skipped when either coordinate is 0, so a cannon meant for the left or
        // bottom viewport edge keeps its scene position.
        if ((XPos != 0) && (YPos != 0))
        {
            Vector2 pos = Camera.main.ViewportToWorldPoint(new Vector3(XPos, YPos));
            gameObject.transform.position = pos;
        }
        Scene = GameObject.FindGameObjectWithTag("SceneLogic").GetComponent<SceneLogic>();
        arrow = Instantiate(Indicator, transform.position, transform.rotation) as GameObject;
        arrow.renderer.enabled = false;
        arrowRenderer = arrow.GetComponent<SpriteRenderer>();
        // MaxDistance is entered as a percentage of screen width and converted in place, with the
        // percentage kept in mp for the ratio. Example: width 1000 and MaxDistance 30 give 300
        // pixels and a ratio of 300/1500 = 0.2, so a full-length drag fires at 300 * 0.2 = 60
        // units per second.
        var mp = MaxDistance;
        MaxDistance = Screen.width * (MaxDistance / 100f);
        VelocityRatio = (mp * 10) / (Screen.width * 1.5f);
	}
	
    void OnMouseDown()
    {
        if (!Scene.IsPaused)
        {
            arrow.renderer.enabled = false;
            dragging = true;
        }
    }

    void OnMouseUp()
    {
        if (!Scene.IsPaused)
        {
            arrow.renderer.enabled = false;
            // Firing needs a press that OnMouseDown accepted, candy left and a game that is not
            // over.
            if (dragging && Scene.HasCandyLeft() && !Scene.IsGameOver)
            {
                int rand = UnityEngine.Random.Range(0, Ammo.Length);
                //instantiates ball
                GameObject clone = Instantiate(Ammo[rand], transform.position, transform.rotation) as GameObject;
                Vector2 mousePosition = Input.mousePosition;
                Vector2 screenPosition = Camera.main.WorldToScreenPoint(transform.position);
                // Speed scales with the pointer's pixel distance from the cannon, capped at
                // MaxDistance; the direction comes from the normalized offset below.
                float Distance = Vector2.Distance(screenPosition, mousePosition);
                if (Distance > MaxDistance)
                {
                    Distance = MaxDistance;
                }
                Vector3 vec = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
                vec.Normalize();
                float x = vec.x * Distance * VelocityRatio;
                float y = vec.y * Distance * VelocityRatio;
                Vector2 Velocity = new Vector2(x, y);
                clone.rigidbody2D.velocity = Velocity;
                // Fixed spin of 1000 degrees per second, so every shot rotates in flight.
                clone.rigidbody2D.angularVelocity = 1000;
                Scene.SubtractCandy(1);
                var cannonFire = (GameObject)Instantiate(CannonFire, transform.position, transform.rotation);
                Destroy(cannonFire, 1f);
                Vector3 vpos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f));
                // Volume is a 0 to 100 setting scaled to the 0 to 1 range PlayClipAtPoint takes,
                // played at the view centre.
                AudioSource.PlayClipAtPoint(SoundEffect, vpos, Volume / 100);
                var megaSmokes = GetComponentsInChildren<ParticleSystem>();
                foreach (var megaSmoke in megaSmokes)
                {
                    megaSmoke.Play();
                }
            }
            // The crosshair is replaced on every unpaused release, even when nothing fired; z is
            // set to the cannon's so it is not left at the camera's depth.
            dragging = false;
            var mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Destroy(crosshair);
            crosshair = Instantiate(Crosshair, mousePos, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
            mousePos.z = transform.position.z;
            crosshair.transform.position = mousePos;
            crosshair.renderer.enabled = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // The collider, and with it every mouse event on the cannon, is off before the game starts
        // and after it ends.
        if(Scene.IsGameOver || !Scene.HasGameStarted)
        {
            collider2D.enabled = false;
        }
        else
        {
            collider2D.enabled = true;
        }
        if (dragging && !Scene.IsGameOver)
        {
            Vector3 sp = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 vec = Input.mousePosition;
            vec.x = vec.x - sp.x;
            vec.y = vec.y - sp.y;
            // Adding 180 moves Atan2's -180..180 result into 0..360. Pointer straight right gives
            // 180 and takes the flipped branch (180 about X, Z negated); pointer straight left
            // gives 0 and a plain Z rotation. The arrow always gets the same rotation as the
            // cannon.
            float angle = Mathf.Atan2(vec.y, vec.x) * Mathf.Rad2Deg + 180;
            if (angle < 270 && angle > 90)
            {
                transform.rotation = Quaternion.Euler(new Vector3(180, 0, -angle));
                arrow.transform.rotation = Quaternion.Euler(new Vector3(180, 0, -angle));
            }
            else
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
                arrow.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
            }
            arrow.renderer.enabled = true;
            Vector2 mousePosition = Input.mousePosition;
            Vector2 screenPosition = Camera.main.WorldToScreenPoint(transform.position);
            float Distance = Vector2.Distance(screenPosition, mousePosition);
            if (Distance > MaxDistance)
            {
                Distance = MaxDistance;
            }
            // Green at no drag, red at the cap; the clamp above keeps Distance / MaxDistance
            // within 0..1.
            arrowRenderer.material.color = Color.Lerp(Color.green, Color.red, Distance / MaxDistance);
        }
    }
}
