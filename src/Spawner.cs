/*
 * Spawns random creeps from this object's position on a timer taken from SceneLogic. Each spawn
 * gets the configured linear and angular velocity, and no spawns happen once the game is over.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{

    public float SpawnChance;
    public GameObject[] enemies;
    public float velocityX;
    public float velocityY;
    public float velocityAngle;
    SceneLogic Scene;
    public float SpawnTime = 5.0f;
    public float SpawnDelay = 3.0f;

    void Start()
    {
        Scene = GameObject.FindGameObjectWithTag("SceneLogic").GetComponent<SceneLogic>();
        // The first call comes after Scene.StartTime seconds, then one every EnemySpawnInterval
        // seconds.
        InvokeRepeating("Spawn", Scene.StartTime, Scene.EnemySpawnInterval);        
    }

    void Spawn()
    {
        if (!Scene.IsGameOver)
        {
            // Integer Range excludes its upper bound, so chance runs from 1 to 99; with
            // SpawnChance 50, 50 of those 99 values spawn.
            int chance = UnityEngine.Random.Range(1, 100);
            if (chance <= SpawnChance)
            {
                // The excluded upper bound keeps index between 0 and enemies.Length - 1.
                int index = UnityEngine.Random.Range(0, enemies.Length);
                GameObject go = Instantiate(enemies[index], transform.position, transform.rotation) as GameObject;
                go.rigidbody2D.velocity = new Vector2(velocityX, velocityY);
                go.rigidbody2D.angularVelocity = velocityAngle;
            }
        }
    }
}
