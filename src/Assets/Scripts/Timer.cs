/*
 * Per-level countdown that shows one number per second. At zero it disables Movement, plays the
 * death sound and loads GameOver after delay seconds. AddExtraTime extends the count. StopTimer
 * ends it early and adds the seconds left to the TotalScore float in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class Timer : MonoBehaviour
{
    public TextMeshProUGUI countdownText;
    public int currentCountdownValue = 10;
    private float countdownDuration = 1f;
    private bool isTimerRunning = true;
    public float delay = 3f;
    public AudioSource coinAudio;
    public AudioSource dieAudio;
    public Movement movementScript;

    private float totalRemainingTime;

    void Start()
    {
        StartCoroutine(StartCountdown());
    }

    IEnumerator StartCountdown()
    {
        // Checked after each one-second wait, so a StopTimer call ends the loop and skips the
        // GameOver path.
        while (currentCountdownValue > 0 && isTimerRunning)
        {
            countdownText.text = currentCountdownValue.ToString();
            yield return new WaitForSeconds(countdownDuration);
            currentCountdownValue--;
        }

        if (isTimerRunning)
        {
            StartCoroutine(LoadSceneWithDelay());
        }
    }

    public void AddExtraTime(int seconds)
    {
        // The loop reads this field on every pass. Example: adding 10 at 3 makes the display
        // continue from 13.
        currentCountdownValue += seconds;
        if (coinAudio != null)
        {
            coinAudio.Play();
        }
    }

    IEnumerator LoadSceneWithDelay()
    {
        movementScript.enabled = false;

        if (dieAudio != null)
        {
            dieAudio.Play();
        }

        yield return new WaitForSeconds(delay);

        SceneManager.LoadScene("GameOver");
    }

    public void StopTimer()
    {
        Debug.Log("Timer stopped.");
        isTimerRunning = false;
        totalRemainingTime = PlayerPrefs.GetFloat("TotalScore", 0);
        totalRemainingTime += currentCountdownValue;
        PlayerPrefs.SetFloat("TotalScore", totalRemainingTime);
    }
}
