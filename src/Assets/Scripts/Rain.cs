/*
 * Raindrop trigger. When it touches the Player, it stops the Timer (which banks the seconds left),
 * tints the player with targetColor, starts loading sceneToLoad asynchronously and destroys the
 * drop. When it touches a Platform, it only removes the drop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Rain : MonoBehaviour
{
    public string sceneToLoad = "this";
    public float delay = 3f;
    public Color targetColor = Color.blue;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("Player hit by rain. Timer stopped.");

            Timer timerInstance = FindObjectOfType<Timer>();

            if (timerInstance != null)
            {
                timerInstance.StopTimer();
            }

            StartCoroutine(ColorPlayerAndLoadScene(other.gameObject));

            Destroy(gameObject);
        }
        else if (other.CompareTag("Platform"))
        {
            Destroy(gameObject);
        }
    }

    IEnumerator ColorPlayerAndLoadScene(GameObject player)
    {
        // Reading .material gives this renderer its own material instance, so only this player is
        // recolored.
        player.GetComponent<Renderer>().material.color = targetColor;
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneToLoad);

        // Yields one frame at a time until the async load reports done.
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
}
