/*
 * Browses maps on the navigation screen. Right cycles through all five back to the first, and left
 * steps back one and stores its index in SelectedLevel. Start on a locked map shows its price, and
 * NaviManager.Save keeps the browsed index.
 */
using UnityEngine;
using Xunit;

public class StageSelectTests
{
    [Fact]
    public void MapsCycleBothWaysAndALockedMapAsksToBuy()
    {
        Play.ToTitle();
        Play.Keys("Return", "wait 30");
        Assert.Contains("MAP: DEVIL'S PLAINS", Play.Screen());
        string[] names = { "MISTY FIELDS", "MARTIN'S VALLEY", "MOTOR BAY", "GOLDEN SANDS", "DEVIL'S PLAINS" };
        foreach (string name in names)
        {
            Play.Keys("RightArrow");
            Assert.Contains("MAP: " + name, Play.Screen());
        }
        Play.Keys("LeftArrow");
        Assert.Contains("MAP: GOLDEN SANDS", Play.Screen());
        // Golden Sands is index 4, counting Devil's Plains as 0 in the cycle above.
        Assert.Equal(4, PlayerPrefs.GetInt("SelectedLevel"));
        Play.Keys("DownArrow", "Return", "wait 30");
        // The map is locked, so Start stays on stageSelect and shows the map's price.
        Assert.Equal("stageSelect", Host.activeScene);
        Assert.Contains("GOLDEN SANDS, $681000", Play.Screen());
    }

    [Fact]
    public void SavingKeepsTheBrowsedMap()
    {
        Play.ToTitle();
        Play.Keys("Return", "wait 30", "LeftArrow");
        Assert.Contains("MAP: GOLDEN SANDS", Play.Screen());
        NaviManager.Instance.Save();
        Assert.Equal(4, PlayerPrefs.GetInt("SelectedLevel"));
        Play.Keys("RightArrow");
        Assert.Contains("MAP: DEVIL'S PLAINS", Play.Screen());
    }
}
