/*
 * Each test drives the game the way a typed session would, through Host.Open and Host.Do. It then
 * checks the returned screen line along with Engine objects, component fields and PlayerPrefs. All
 * of this state is static, so values such as PlayerPrefs entries and Application.hasQuit carry
 * from one test to the next. Opening a scene clears the previous scene's objects.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void MenusOpenTheirScreensAndQuit()
    {
        Host.Open("Start");
        Assert.StartsWith("Credits", Host.Do("click Credits"));
        Assert.StartsWith("Start", Host.Do("click Home"));
        Assert.StartsWith("HowTo", Host.Do("click HowTo"));
        Assert.StartsWith("Start", Host.Do("click Home"));
        Host.Do("click Quit");
        Assert.True(Application.hasQuit);
        // Do never checks hasQuit; only the loop in Main does, so Play still loads the level.
        Assert.StartsWith("Level1", Host.Do("click Play"));
    }

    [Fact]
    public void EndScreenShowsTotalScoreQuitsAndPlaysAgainWithTheLevelLabelOnTop()
    {
        PlayerPrefs.SetFloat("TotalScore", 12);
        Assert.StartsWith("GameOver | Total: 12 |", Host.Open("GameOver"));
        // Reset because the static flag may already be set by an earlier Quit.
        Application.hasQuit = false;
        Host.Do("click Quit");
        Assert.True(Application.hasQuit);
        Assert.EndsWith("Level: Level 1 (UI 9999)", Host.Do("click Play"));
    }

    [Fact]
    public void PlayerWalksJumpsOnlyFromTheGroundAndTheCameraFollows()
    {
        Host.Open("Level1");
        Host.Do("right");
        // The frame of the right command plus 25 wait frames take the player from x -20 to -17.4.
        Assert.Contains("Player (-17.4, 0.5,", Host.Do("wait 0.5"));
        Assert.Equal(-17.4, Camera.main.transform.position.x, 0.11);
        Assert.Contains("JumpSound", Host.Do("jump"));
        // Pressed again at once, before the player has landed.
        Assert.DoesNotContain("JumpSound", Host.Do("jump"));
    }

    [Fact]
    public void CountdownTicksThenFreezesThePlayerAndOpensGameOver()
    {
        Host.Open("Level1");
        Assert.Contains("Countdown: 7 ", Host.Do("wait 3"));
        Assert.Contains("DieSound", Host.Do("wait 7.5"));
        Host.Do("right");
        Assert.Contains("Player (-20.0, 0.5,", Host.Do("wait 1"));
        Assert.StartsWith("GameOver", Host.Do("wait 2"));
    }

    [Fact]
    public void ExtraTimeAddsTenSecondsAndVanishesThenAPointScoresOnceAndIsSaved()
    {
        Host.Open("Level1");
        Host.Do("left");
        var line = Host.Do("wait 1");
        Assert.Contains("Countdown: 19 ", line);
        Assert.Contains("CoinSound", line);
        Assert.Null(Object.FindObjectOfType<ExtraTime>());
        Host.Do("wait 0.3");
        Host.Do("stop");
        Assert.Contains("Score: Score: 1 ", Host.Do("wait 1"));
        Assert.Equal(1, PlayerPrefs.GetFloat("Score", 0));
    }

    [Fact]
    public void RainOnThePlayerBanksTheSecondsShownAndOpensGameOver()
    {
        PlayerPrefs.SetFloat("TotalScore", 5);
        Host.Open("Level1");
        var timer = Object.FindObjectOfType<Timer>();
        var player = GameObject.FindGameObjectWithTag("Player");
        Host.Do("left");
        var line = Host.Do("wait 5");
        // The Timer and its text outlive the scene change, so the text still holds the seconds
        // last shown.
        Assert.StartsWith("GameOver | Total: " + (5 + int.Parse(timer.countdownText.text)) + " |", line);
        Assert.Equal(Color.blue, player.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void RainAndObstaclesFallWhileThereIsAPlayerAndObstaclesCrushIt()
    {
        Host.Open("Level1");
        Host.Do("right");
        // The prefabs were taken out of the scene, so these are copies spawned during the opening
        // frames; Instantiate keeps their names.
        Assert.Contains(Engine.objects, o => o.name == "Raindrop");
        Assert.Contains(Engine.objects, o => o.name == "Obstacle");
        var line = Host.Do("wait 11");
        Assert.StartsWith("Level1", line);
        Assert.DoesNotContain("Player", line);
        Host.Do("wait 1.5");
        Assert.DoesNotContain(Engine.objects, o => o.name is "Raindrop" or "Obstacle");
    }
}
