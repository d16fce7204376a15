/*
 * Game-over screen that shows the TotalScore float saved in PlayerPrefs. button1 quits the
 * application and button2 restarts at Level1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class EndGame : MonoBehaviour
{
    public Button button1;
    public Button button2;
    private float score;
    public TextMeshProUGUI textMesh;

    void Awake()
    {
        // Defaults to 0 when no run has stored a total yet.
        score = PlayerPrefs.GetFloat("TotalScore", 0);
        textMesh.text = score.ToString();

        button1.onClick.AddListener(EndTheGame);
        button2.onClick.AddListener(StartTheGame);
    }

    void StartTheGame()
    {
        SceneManager.LoadScene("Level1");
    }

    void EndTheGame()
    {
        Application.Quit();
    }
}
