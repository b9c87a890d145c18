// Ads and the revive: the commercial break and the rewarded video at game over.
using UnityEngine;
using Xunit;

public class AdsTests
{
    [Fact]
    public void EveryFourthRetryShowsAnInterstitialAndComesBackToTheMap()
    {
        DrivingTests.ToLevel();
        for (int i = 0; i < 4; i++) Play.Keys("Escape", "DownArrow", "Return", "wait 20");
        Assert.Equal("commercial", Host.activeScene);
        Assert.Contains("COMMERCIAL BREAK", Play.Screen());
        Play.Keys("wait 80");
        Assert.Equal("desert", Host.activeScene);
        Assert.EndsWith("shown 1", MainosManager.Instance.strInterstitialStatus());
        Assert.True(GameManager.Instance.isGameStarted());
        // Without a map to return to, the break ends at the title.
        PlayerPrefs.SetString("commercialEnd", "");
        Play.Keys("Escape", "DownArrow", "Return", "wait 20");
        MySceneLoader.LoadLevel("commercial");
        Play.Keys("wait 100");
        Assert.Equal("title", Host.activeScene);
    }

    [Fact]
    public void RevivingWatchesTheVideoOnceAndTheRoundGoesOn()
    {
        Transform car = DrivingTests.ToLevel();
        GameManager.Instance.RewardPlayer(500);
        car.GetComponent<Hitpoints>().GotHit(3);
        Play.Keys("wait 5");
        Assert.Contains("复活", Play.Screen());
        Assert.Equal(500, PlayerPrefs.GetInt("nExperience"));
        Play.Keys("Q", "wait 10");
        Transform revived = GameManager.Instance.getPlayerTransform();
        Assert.False(GameManager.Instance.isGameOver());
        Assert.True(car == null && revived != null);
        Assert.Equal(0, PlayerPrefs.GetInt("nExperience"));
        Assert.DoesNotContain("WRECKED", Play.Screen());
        float z = revived.position.z;
        Play.Keys("hold W 90");
        Assert.True(revived.position.z > z + 5f);
        // A second wreck in the round: no revive offered, Q does nothing, the round ends.
        revived.GetComponent<Hitpoints>().GotHit(5);
        Play.Keys("wait 2", "Q", "wait 10");
        Assert.True(GameManager.Instance.isGameOver());
        Assert.DoesNotContain("复活", Play.Screen());
        Assert.Equal(500, PlayerPrefs.GetInt("nExperience"));
        Assert.Empty(Host.errors);
    }
}
