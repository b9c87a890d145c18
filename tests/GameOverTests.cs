// Game over: pause and resume, game over, the results, retry and quit.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests
{
    static string Screen()
    {
        return string.Join("|", Host.Texts().Select(t => t.text));
    }

    [Fact]
    public void PauseStopsTimeAndTheCarAndResumeContinues()
    {
        Transform car = DrivingTests.ToLevel();
        // Escape comes after 30 frames of driving. The position taken then must equal the one 30
        // frames later, with a time scale of 0.
        Play.Keys("wait 30", "Escape");
        Vector3 stopped = car.position;
        Play.Keys("wait 30");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(stopped, car.position);
        Assert.Contains("PAUSED", Screen());
        Assert.DoesNotContain("ESC: PAUSE", Screen());
        // Return resumes, and 10 frames later the car is more than 1 unit further along z.
        Play.Keys("Return", "wait 10");
        Assert.False(GameManager.Instance.isPaused);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(car.position.z > stopped.z + 1f);
        Assert.DoesNotContain("PAUSED", Screen());
    }

    [Fact]
    public void WreckedShowsTheRoundsResultsRetryReloadsAndAFallThenQuitGoesToTheTitle()
    {
        Transform car = DrivingTests.ToLevel();
        GameManager.Instance.RewardPlayer(500);
        // Three hits wreck the default car and move the game to GameOverPhaseOne.
        car.GetComponent<Hitpoints>().GotHit(3);
        Play.Keys("wait 2");
        Assert.Equal(GameManager.GamePhase.GameOverPhaseOne, GameManager.Instance.currentPhase);
        Assert.Contains("WRECKED", Screen());
        // The results screen shows the 500 XP but no RETRY at first; after 60 frames the $500 and
        // the stash are up.
        Play.Keys("Return", "wait 5");
        Assert.Contains("RESULTS", Screen());
        Assert.Contains("EXPERIENCE: +500XP", Screen());
        Assert.DoesNotContain("RETRY", Screen());
        Play.Keys("wait 60");
        Assert.Contains("$500", Screen());
        Assert.Contains("STASH $500", Screen());
        // Return then retries: a fresh car with 3 hitpoints, and the 500 experience saved.
        Play.Keys("Return", "wait 30");
        car = GameManager.Instance.getPlayerTransform();
        Assert.False(GameManager.Instance.isGameOver());
        Assert.Equal(3, car.GetComponent<Hitpoints>().hp);
        Assert.Equal(500, PlayerPrefs.GetInt("nExperience"));
        // A car 25 units below ground counts as drowned within 100 frames. Its results show no
        // EXPERIENCE line, and DownArrow then Return quits to the title with the game no longer
        // started.
        car.position = new Vector3(0f, -25f, 0f);
        Play.Keys("wait 100");
        Assert.True(GameManager.Instance.isPlayerDrowned());
        Assert.Contains("WRECKED", Screen());
        Play.Keys("Return", "wait 70");
        Assert.DoesNotContain("EXPERIENCE", Screen());
        Play.Keys("DownArrow", "Return", "wait 10");
        Assert.Equal("title", Host.activeScene);
        Assert.False(GameManager.Instance.isGameStarted());
    }
}
