/*
 * Single-button screen that loads the Start scene; the listener is attached in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class Home : MonoBehaviour
{
    public Button button;

    void Awake()
    {
        button.onClick.AddListener(StartGame);
    }

    void StartGame()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Start");
    }
}
