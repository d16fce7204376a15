/*
 * Wires two menu buttons to scene loads in Awake: button1 opens the Credits scene and button2
 * opens the HowTo scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Credits_HowTo : MonoBehaviour
{
    public Button button1;
    public Button button2;

    void Awake()
    {
        button1.onClick.AddListener(Credits);
        button2.onClick.AddListener(HowTo);
    }

    void Credits()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Credits");
    }

    void HowTo()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("HowTo");
    }
}
