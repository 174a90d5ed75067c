/*
 * Spawns a copy of the enemy prefab at this object's pose on the first frame and then about every
 * spawnRate seconds.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public float spawnRate = 3f;
    private float spawnTimer = 0f;
    public GameObject enemy;

    // Update is called once per frame
    void Update()
    {
        if (Time.time > spawnTimer)
        {
            Instantiate(enemy, transform.position, transform.rotation);
            spawnTimer = Time.time + spawnRate;

        }
    }
}
