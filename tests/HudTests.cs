// HUD: the HUD follows the player's health, the turbo and the chase.
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests
{
    static string Screen()
    {
        return string.Join("|", Host.Texts().Select(t => t.text));
    }

    static int Markers()
    {
        // Counts only the HPMarker clones under HPMarkers.
        return GameObject.Find("HPMarkers").GetComponentsInChildren<Transform>().Count(t => t.name == "HPMarker(Clone)");
    }

    [Fact]
    public void HudShowsHealthTurboAndTheChaseAndGoesAtGameOver()
    {
        Transform car = DrivingTests.ToLevel();
        // Wrapping the joined texts in '|' matches HP: 3 as a whole text and not inside a longer
        // one.
        Assert.Contains("|HP: 3|", "|" + Screen() + "|");
        Assert.Contains("3/3", Screen());
        Assert.Contains("涡轮", Screen());
        Assert.Contains("In Stash: 0", Screen());
        Assert.Equal(3, Markers());
        Assert.DoesNotContain("CHASE", Screen());
        car.GetComponent<Hitpoints>().GotHit(1);
        // After one hit and a frame of LeftShift, the HP texts drop to 2 and the 涡轮 text is gone.
        Play.Keys("hold LeftShift 1");
        Assert.Contains("HP: 2", Screen());
        Assert.Contains("2/3", Screen());
        Assert.DoesNotContain("涡轮", Screen());
        GameManager.Instance.AlertCops();
        // 70 frames after AlertCops, CHASE is shown with 0:02 on its timer.
        Play.Keys("wait 70");
        Assert.Contains("CHASE", Screen());
        Assert.Contains("0:02", Screen());
        // The two remaining hitpoints wreck the car, and the speed and turbo hints disappear.
        car.GetComponent<Hitpoints>().GotHit(2);
        Play.Keys("wait 2");
        Assert.DoesNotContain("KM/H", Screen());
        Assert.DoesNotContain("SHIFT: TURBO", Screen());
    }

    /// <summary>A hit puts out an HP marker.</summary>
    [Fact]
    public void AHitPutsOutAnHpMarker()
    {
        Transform car = DrivingTests.ToLevel();
        // One hit from 3 leaves 2 markers.
        car.GetComponent<Hitpoints>().GotHit(1);
        Play.Keys("wait 2");
        Assert.Equal(2, Markers());
    }
}
