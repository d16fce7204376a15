/*
 * Counts each entry of a Point-tagged collider into this object's trigger. It saves the count to
 * PlayerPrefs under Score and redraws the label every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Score : MonoBehaviour
{
    public TextMeshProUGUI textMesh;
    public int score = 0;

    void Update()
    {
        textMesh.text = "Score: " + score;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Point"))
        {
            score += 1;
            Debug.Log("Score: " + score);
            PlayerPrefs.SetInt("Score", score);
        }
    }
}
