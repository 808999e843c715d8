/*
 * Scores one piece of thrown ammo. OnCollisionEnter2D counts kills and other hits, and on a kill
 * AddScore awards points through SceneLogic. It sums the points this piece has earned into the msg
 * fields and calls displayScore, which replaces the previous popup with one showing the running
 * total and the bonus names. Update freezes the body once the game is over.
 */
using UnityEngine;

public class AmmoBehaviour : MonoBehaviour {

	/// <summary>
	/// Hits on anything that is not an enemy; while this stays zero, every kill counts as a snipe.
	/// </summary>
	int collisionCount;
	/// <summary>
	/// Enemies killed by this piece so far; the switch in AddScore uses it to pick the double,
	/// triple or combo bonus.
	/// </summary>
	int killCount;
	SceneLogic Scene;
	public GameObject PopUp;
	System.Diagnostics.Stopwatch destroyTimer = new System.Diagnostics.Stopwatch();
	/// <summary>
	/// Point totals earned by this piece alone, kept across kills so each new popup shows the
	/// cumulative score rather than only the latest kill.
	/// </summary>
	float msgNormalPoints;
	float msgComboPoints;
	float msgDoublePoints;
	float msgTriplePoints;
	float msgSnipePoints;
	float msgAirbornePoints;
	GameObject instantiatedText;

	// Use this for initialization
	void Start () {
		Scene = GameObject.FindGameObjectWithTag("SceneLogic").GetComponent<SceneLogic>();
		collisionCount = 0;
		killCount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(Scene.IsGameOver){
			// Zeroing gravity along with both velocities stops the ammo from drifting or falling
			// behind the game over screen.
			gameObject.rigidbody2D.gravityScale = 0;
			gameObject.rigidbody2D.velocity = new Vector2(0,0);
			gameObject.rigidbody2D.angularVelocity = 0;
		}
	}

	void OnCollisionEnter2D(Collision2D col){
		// Every collision, the first included, schedules destruction AmmoExpirationTime seconds
		// later, so ammo that never hits anything stays alive.
		Destroy(gameObject, Scene.AmmoExpirationTime);

		if (col.gameObject.tag == "Enemy"){
			killCount += 1;
			col.gameObject.GetComponent<EnemyBehaviour>().Explode("killed");
			AddScore(col);
			Scene.AddCandyBombKill();
		}else{
			collisionCount += 1;
		}
	}

	void Explode(){
		Destroy(gameObject);
	}

	void AddScore(Collision2D col){
		//NORMAL
		msgNormalPoints += Scene.NormalPoints;
		Scene.AddScore("Normal");
		//DOUBLE, TRIPLE, COMBO
		switch(killCount){
		// Kill two earns Double and kill three earns Triple; from the fourth kill on, each further
		// kill earns Combo through the check below.
		case 2:
			Scene.AddScore("Double");
			msgDoublePoints += Scene.DoublePoints;
			break;
		case 3:
			Scene.AddScore("Triple");
			msgTriplePoints += Scene.TriplePoints;
			break;
		}
		if (killCount > 3){
			Scene.AddScore("Combo");
			msgComboPoints += Scene.ComboPoints;
		}
		
		//ENEMY DEAD BEFORE CONTACT -> SNIPE
		if (collisionCount == 0){
			Scene.AddScore("Snipe");
			msgSnipePoints+= Scene.SnipePoints;
		}
		//ENEMY DEAD BEFORE LANDING -> AIRBORN
		if (col.gameObject.GetComponent<EnemyBehaviour>().CollisionCount == 0){
			Scene.AddScore("Air");
			msgAirbornePoints += Scene.AirPoints;
		}

		displayScore();
	}

	void displayScore() {
		destroyTimer.Reset();
		destroyTimer.Start();
		Vector3 pos = gameObject.transform.position;
		pos.y += 5;
		Vector3 convertedPos = Camera.main.WorldToViewportPoint(pos);
		// Only one popup per ammo piece exists at a time; the new one shows the updated totals.
		if(instantiatedText != null){
			Destroy(instantiatedText);
		}

		string msg = string.Empty;
		float totalScore = msgNormalPoints+ msgDoublePoints+ msgTriplePoints+ msgComboPoints+ msgSnipePoints+ msgAirbornePoints;

		if (msgNormalPoints != 0){
			msg += "+"+ totalScore + "\n";
		}
		// Bonus names are listed only when some points other than normal points were earned.
		if (totalScore != msgNormalPoints){
			string comboMessage = "\n(";

			if (msgDoublePoints != 0){
				comboMessage += "Double kill, ";
			}
			if (msgTriplePoints != 0){
				comboMessage += "Triple kill, ";
			}
			if (msgComboPoints != 0){
				comboMessage += "Combo kill, ";
			}
			if (msgSnipePoints != 0){
				comboMessage += "Sniped, ";
			}
			if (msgAirbornePoints != 0){
				comboMessage += " Airborne, ";
			}

			//Double, triple and combo kills build on each other,
			//so only the highest one of them is kept in the message.
			if (comboMessage.Contains("Double kill, Triple kill, Combo kill, ")){
				comboMessage = comboMessage.Replace("Double kill, Triple kill, Combo kill, ", "Combo kill, ");
			}
			if (comboMessage.Contains("Double kill, Triple kill, ")){
				comboMessage = comboMessage.Replace("Double kill, Triple kill, ", "Triple kill, ");
			}
			if (comboMessage.Contains("Triple kill, Combo kill, ")){
				comboMessage = comboMessage.Replace("Triple kill, Combo kill, ", "Combo kill, ");
			}
			//Chop off the leading newline and the trailing comma
			comboMessage = comboMessage.Substring(1, comboMessage.LastIndexOf(", ") - 1);
			// For example "\n(Sniped, " has its last ", " at index 8, and Substring(1, 7) gives
			// "(Sniped", so the result here is "(Sniped)".
			comboMessage += ")";
			msg += comboMessage;
		}

		instantiatedText = Instantiate(PopUp, convertedPos, Quaternion.identity) as GameObject;
		foreach(GUIText x in instantiatedText.GetComponentsInChildren<GUIText>()){
			// Scales the text with the scene height, for example 20 pixels for a height of 400.
			x.fontSize = (int)Scene.SceneHeight / 20;
			x.text = msg;
		}
	}
}
