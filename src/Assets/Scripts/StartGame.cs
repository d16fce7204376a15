/*
 * Start screen that wires two buttons in Awake: button1 quits the application and button2 loads
 * Level1.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartGame : MonoBehaviour
{
    public Button button1;
    public Button button2;

    void Awake()
    {
        button1.onClick.AddListener(EndTheGame);
        button2.onClick.AddListener(StartTheGame);
    }

    void StartTheGame()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Level1");
    }

    void EndTheGame()
    {
        Application.Quit();
    }
}
