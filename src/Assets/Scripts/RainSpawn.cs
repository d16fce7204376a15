/*
 * Drops rainDropPrefab from the cloud every spawnInterval seconds, up to 5 units left or right of
 * the cloud's x. It spawns only while a Player-tagged object is present.
 */
using UnityEngine;

public class RainSpawn : MonoBehaviour
{
    public float spawnInterval = 0.5f;
    public GameObject cloud;
    public GameObject rainDropPrefab;

    private bool playerExists = true;

    void Start()
    {
        // If either reference is missing, the repeating spawn is never scheduled.
        if (cloud == null || rainDropPrefab == null)
        {
            Debug.LogError("Cloud or Raindrop prefab is not assigned!");
            return;
        }

        // Invoked by method name, so renaming SpawnRaindrop breaks spawning without a compile
        // error. The first drop falls immediately.
        InvokeRepeating("SpawnRaindrop", 0f, spawnInterval);
    }

    void Update()
    {
        // Refreshed every frame so SpawnRaindrop only reads a cached flag.
        if (GameObject.FindGameObjectWithTag("Player") == null)
        {
            playerExists = false;
        }
        else
        {
            playerExists = true;
        }
    }

    void SpawnRaindrop()
    {
        if (playerExists)
        {
            Vector3 cloudPosition = cloud.transform.position;
            Vector3 spawnPosition = new Vector3(cloudPosition.x + Random.Range(-5f, 5f), cloudPosition.y, cloudPosition.z);
            Instantiate(rainDropPrefab, spawnPosition, Quaternion.identity);
        }
    }
}
