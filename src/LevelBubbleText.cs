/*
 * Draws the label of one level-select bubble: the level number as digit prefabs when the level is
 * unlocked, or a lock icon otherwise. Every spawned object is recorded so RemoveText can clear it
 * before the next label is drawn. LevelManagerBehaviour assigns Number and calls CreateText for
 * each page; Awake draws only when Number is already set.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelBubbleText : MonoBehaviour {
    [HideInInspector]
    public string Number;
    public GameObject[] Nums;
    public GameObject Lock;
    [HideInInspector]
    public List<GameObject> InstantiatedNumbers;
    private LevelManagerBehaviour LevelManager;
    // Use this for initialization. Awake comes before the manager's Start gives the bubble its number.
    void Awake()
    {
        LevelManager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManagerBehaviour>();
        if (!string.IsNullOrEmpty(Number))
        {
            CreateText();
        }
    }

    public void CreateText()
    {
        if (LevelManager.IsLevelUnlocked(Number))
        {
            var pos = 0;
            float totalSize = 0;
            // Multi-digit numbers shift left 0.4 per digit and space digits 1.35 apart, so "12"
            // puts its digits at x-0.8 and x+0.55.
            if (Number.Length > 1)
            {
                totalSize = (float)(Number.Length * 0.4);
            }
            foreach (char n in Number.Trim())
            {
                int num = int.Parse(n + "");
                if (num <= LevelManager.TotalLevels)
                {
                    gameObject.renderer.enabled = true;
                    var newPos = transform.position;
                    float thisNumPos = (float)(pos * 1.35);
                    newPos.x = newPos.x - totalSize + thisNumPos;
                    GameObject tempText = Instantiate(Nums[num], newPos, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
                    InstantiatedNumbers.Add(tempText);
                }
                else
                {
                    gameObject.renderer.enabled = false;
                }
                pos++;
            }
        }
        else
        {
            GameObject tempText = Instantiate(Lock, transform.position, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
            InstantiatedNumbers.Add(tempText);
            gameObject.GetComponent<SceneNavigation>().ButtonText = "MORE GAMES";
        }
    }

    public void RemoveText()
    {
        foreach(var obj in InstantiatedNumbers)
        {
            Destroy(obj);
        }
        // The spawned objects are destroyed and a fresh list replaces the old one, so the next
        // CreateText starts empty.
        InstantiatedNumbers = new List<GameObject>();
    }
}
