/*
 * Boots to the title, then loads preload a second time and checks that each of the six managers,
 * found by type, exists exactly once and that the host logged no errors.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void BootMakesEachManagerOnceAndOpensTheTitle()
    {
        Play.ToTitle();
        Assert.Equal("title", Host.activeScene);
        Assert.Contains("SETTINGS", Play.Screen());
        // Coming back to preload runs its Loader again, which finds the managers and makes none.
        Host.Load("preload");
        Play.Keys("wait 5");
        // Assert.Single fails on zero as well as on two, so a boot that made no manager also fails
        // here.
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.Single(Object.FindObjectsOfType<SoundManager>());
        Assert.Single(Object.FindObjectsOfType<ChallengeManager>());
        Assert.Single(Object.FindObjectsOfType<NaviManager>());
        Assert.Single(Object.FindObjectsOfType<UpgradeManager>());
        Assert.Single(Object.FindObjectsOfType<LocalizationManager>());
        Assert.Empty(Host.errors);
    }
}
