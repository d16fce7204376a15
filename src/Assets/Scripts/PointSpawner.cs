/*
 * While a Player-tagged object exists, instantiates obstaclePrefab at a random x between 0 and
 * 1110, at this spawner's y, spawnRate times per second.
 */
using UnityEngine;

public class PointSpawner : MonoBehaviour
{
    public GameObject obstaclePrefab;
    public float spawnRate = 2f;

    private float nextSpawnTime;

    void Update()
    {
        if (Time.time >= nextSpawnTime)
        {
            if (GameObject.FindGameObjectWithTag("Player") != null)
            {
                SpawnObstacle();
            }

            // The schedule advances even when no player is found, so a spawn that is skipped is
            // not retried. Example: spawnRate 2 gives one slot every 0.5 s.
            nextSpawnTime = Time.time + 1f / spawnRate;
        }
    }

    void SpawnObstacle()
    {
        Vector2 spawnPosition = new Vector2(Random.Range(0f, 1110f), transform.position.y);
        Instantiate(obstaclePrefab, spawnPosition, Quaternion.identity);
    }
}
