/*
 * Goes from the title through stage select to Start, checks that the loading scene names the
 * chosen map and waits at its tap prompt, then checks that a Mouse0 click moves on to the desert
 * level.
 */
using UnityEngine;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void StartGoesThroughTheLoadingSceneToTheChosenMap()
    {
        Play.ToTitle();
        Play.Keys("Return", "wait 10", "DownArrow", "Return", "wait 30");
        Assert.Equal("loading", Host.activeScene);
        Assert.Contains("DEVIL'S PLAINS", Play.Screen());
        // Loading holds at 90% until the screen is tapped.
        Play.Keys("wait 30");
        Assert.Contains("TAP THE SCREEN TO CONTINUE", Play.Screen());
        Assert.Equal("loading", Host.activeScene);
        Play.Keys("Mouse0", "wait 5");
        Assert.Equal("desert", Host.activeScene);
    }
}
