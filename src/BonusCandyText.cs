/*
 * Draws the stored BonusCandy count from PlayerPrefs as a row of digit sprites. Each digit indexes
 * Nums, so Nums must hold one prefab per digit from 0 to 9. CreateScoreText first destroys the
 * digits it drew before.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusCandyText : MonoBehaviour {
	public GameObject[] Nums;
	List<GameObject> instantiatedNums;
	// Use this for initialization
	void Start () {
		instantiatedNums = new List<GameObject>();
		CreateScoreText();
	}

	public void CreateScoreText(){
		string msg = PlayerPrefs.GetInt("BonusCandy").ToString();
		removeNums();

		int offset = 0;
		float offsetX = 0;
		
		if(msg.Length > 1){
			// Shifts longer numbers left so the row stays roughly centred; three digits move it
			// 0.3 units.
			offsetX = msg.Length * .1f;
		}

		foreach (char x in msg.Trim()){
			int whichNum = int.Parse(x+"");

			Vector3 pos = transform.position;
			// Digits are 0.6 units apart, starting 2.25 units left of this object.
			pos.x = pos.x - offsetX + (offset * .6f) -2.25f;
			
			GameObject go = Instantiate(Nums[whichNum], pos, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
			go.transform.localScale = new Vector2(1.5f, 1.5f);

			instantiatedNums.Add(go);
			offset+=1;
		}	
	}

	void removeNums(){
		foreach(GameObject go in instantiatedNums){
			Destroy(go);
		}
		instantiatedNums = new List<GameObject>();
	}

}
