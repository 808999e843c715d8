/*
 * Creates each prefab in Objects once at the far-off point (10000, 10000) and destroys it straight
 * away. A coroutine waits for the end of each frame, so one prefab is handled per frame; nothing
 * runs for an empty array.
 */
using UnityEngine;
using System.Collections;

public class PreLoader : MonoBehaviour {

    public GameObject[] Objects;
    
    void  Start()
    {
        if (Objects.Length > 0)
        {
            StartCoroutine(DoLoadPerFrame());
        }
    }
    
    IEnumerator DoLoadPerFrame()
    {
        Vector2 pos = new Vector2(10000, 10000);
        var rot = transform.rotation;

        foreach (var go in Objects)
        {
            var g = Instantiate(go, pos, rot) as GameObject;
           Destroy(g);
           yield return new WaitForEndOfFrame();
        }
    }   
}
