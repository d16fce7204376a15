/*
 * Pickup that, when a Player-tagged collider enters its trigger, adds extra seconds to the scene's
 * Timer countdown and then removes itself.
 */
using UnityEngine;

public class ExtraTime : MonoBehaviour
{
    public int extra = 10;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Timer timerScript = FindObjectOfType<Timer>();

            if (timerScript != null)
            {
                timerScript.AddExtraTime(extra);
            }

            Destroy(gameObject);
        }
    }
}
