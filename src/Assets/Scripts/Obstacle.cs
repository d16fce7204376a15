/*
 * Falling hazard that moves down at moveSpeed units per second. Touching the Player destroys both
 * objects, and touching an Untagged collider destroys only the hazard.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public float moveSpeed = 50f;

    void Update()
    {
        transform.Translate(Vector2.down * moveSpeed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Destroy(other.gameObject);
            Destroy(gameObject);
        }
        if (other.CompareTag("Untagged"))
        {
            Destroy(gameObject);
        }
    }
}
