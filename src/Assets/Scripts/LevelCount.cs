using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class LevelCount : MonoBehaviour
{
    public TextMeshProUGUI LevelText;
    /// <summary>
    /// This starts at 0 and goes up by one on every scene load while enabled. It is never saved, so
    /// a new instance starts again at 0.
    /// </summary>
    private int currentLevel;

    void Start()
    {
        UpdateLevelText();
    }

    void UpdateLevelText()
    {
        LevelText.text = "Level " + currentLevel;
    }

    public void GoToNextLevel()
    {
        currentLevel++;
        UpdateLevelText();
    }

    // Subscribe to scene changes
    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    // Unsubscribe from scene changes
    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    // Update the level text when the scene changes
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Any scene load counts as the next level, including reloading the same scene.
        GoToNextLevel();
    }
}
