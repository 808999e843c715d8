using UnityEngine;

//Picks a random background and, if it has one, its matching effect.
public class BackgroundManager : MonoBehaviour {
	public GameObject[] Backgrounds;
	public GameObject[] BackgroundEffects;

	// Use this for initialization
	void Start () {
		Vector2 pos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f));
		// BackgroundEffects must be at least as long as Backgrounds; a null slot means that
		// background has no effect.
		int which = Random.Range(0, Backgrounds.Length);

		// Placed at the centre of the camera view.
		Instantiate(Backgrounds[which], pos, Quaternion.Euler(new Vector3(0, 0, 0)));
		if (BackgroundEffects[which] != null){
			Instantiate(BackgroundEffects[which]);
		}
	}
}
