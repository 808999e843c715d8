using UnityEngine;

public class BackgroundFXManager : MonoBehaviour {
	public string Direction;
	public GameObject[] FX; //we canNOT modify an object instance stored on a prefab
	public int FXCount; 

	// Use this for initialization
	//Spawn FXCount random effects at random positions just off screen,
	//below the screen for "UP", otherwise above it.
	void Start () {
		for (int i = 0; i < FXCount; i++){
			int whichFX = Random.Range(0, FX.Length);
			
			// Random.Range with ints excludes 100, so the fraction runs from 0 to 0.99.
			float randX = Random.Range(0, 100);
			randX = randX / 100f;
			float randY = Random.Range(0, 100);
			randY = randY / 100f;

			if (Direction == "UP"){
				// A negative viewport y places the effect up to almost a screen height below the
				// view, so effects enter over time.
				Vector2 pos = Camera.main.ViewportToWorldPoint(new Vector2(randX, -1 * randY));
				Instantiate(FX[whichFX], pos, Quaternion.Euler(new Vector3(0, 0, 0)));
			}else{
				// Above the view by up to almost a screen height.
				Vector2 pos = Camera.main.ViewportToWorldPoint(new Vector2(randX, randY + 1f));
				Instantiate(FX[whichFX], pos, Quaternion.Euler(new Vector3(0, 0, 0)));
			}
		}
	
	}

}
