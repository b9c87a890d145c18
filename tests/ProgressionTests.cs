// Progression: the round's experience and the trophy level, the journey book, the maps' records and stats.
using UnityEngine;
using Xunit;

public class ProgressionTests
{
    static void Title(int row)
    {
        for (int i = 0; i < row; i++) Play.Keys("DownArrow");
        Play.Keys("Return", "wait 10");
    }

    [Fact]
    public void AGetawayGoesInTheJourneyBookItsRoundRaisesTheTrophyLevelAndTheStatsPageThroughTheMaps()
    {
        Transform car = DrivingTests.ToLevel(0, 10);
        PlayerPrefs.SetInt("nExperience", 95);
        // The heist test's getaway: the cash machine's $5 to the lane's goal.
        Play.Keys("hold W 90", "hold W 75", "hold D 22", "hold W 80");
        car.GetComponent<Hitpoints>().GotHit(3);
        Play.Keys("wait 2", "Return", "wait 70", "DownArrow", "Return", "wait 10");
        Title(7);
        Assert.Contains("CRIB LEVEL 2\n\"CLEANING DAY\"", Play.Screen());
        Assert.Contains("100 XP", Play.Screen());
        Play.Keys("Return", "wait 10");
        Title(6);
        Assert.Matches("^DESERT: from <color=#FFFF00FF>(GAS STATION|BANK|JEWELER)</color> to .*\\. Route driven 1 times\\.", Play.Screen());
        Assert.DoesNotContain("GETAWAYS", Play.Screen());
        // Up shows the panel on the tutorial map, right goes to the first stage, left round to the last.
        Play.Keys("UpArrow", "wait 2");
        Assert.Contains("TUTORIAL\nGETAWAYS: 0\nFASTEST: 0S\nBEST ROUND: $0\nROBBERIES LEFT", Play.Screen());
        Play.Keys("RightArrow");
        Assert.Contains("DEVIL'S PLAINS\nGETAWAYS: 1\nFASTEST: 3.63S\nBEST ROUND: $5\n", Play.Screen());
        Play.Keys("LeftArrow");
        Assert.Contains("GOLDEN SANDS\nGETAWAYS: 0", Play.Screen());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ARouteDrivenAgainCountsOnceMoreKeepsItsFastestTimeAndTheTrophyLevelRisesAtEachStep()
    {
        // The car waits behind the spawn spots, clear of the goals.
        DrivingTests.ToLevel().position = new Vector3(0f, 0f, -250f);
        GameManager gm = GameManager.Instance;
        string[] routes = { "JEWELER", "JEWELER", "GAS STATION", "JEWELER" };
        int[] frames = { 20, 10, 10, 30 };
        for (int i = 0; i < routes.Length; i++)
        {
            gm.Robbery(GameObject.Find(routes[i]).GetComponent<MoneySpawnpoint>());
            Play.Keys("wait " + frames[i]);
            gm.GetawayEnd(true);
        }
        float fastest = ChallengeManager.Instance.TimeRecord("desert");
        Assert.InRange(fastest, 0.3f, 0.4f);
        string[] book = gm.getJourneyData().Split('\n');
        Assert.Matches("^DESERT: from .*JEWELER.* to .*DOCKS.* " + fastest + "s .*Route driven 3 times", book[0]);
        Assert.Matches("^DESERT: from .*GAS STATION.* to .*FARM.* Route driven 1 times", book[1]);
        Assert.Equal("", book[2]);
        Assert.Contains("GETAWAYS: 4", gm.getMapStats("desert").ToUpper());
        // The book is saved: the program started again reads it back.
        string data = gm.getJourneyData();
        Play.Restart();
        Assert.Equal(data, GameManager.Instance.getJourneyData());
        int[] xp = { 99, 100, 749, 750, 19999, 20000 }, level = { 1, 2, 6, 7, 29, 30 };
        for (int i = 0; i < xp.Length; i++)
        {
            PlayerPrefs.SetInt("nExperience", xp[i]);
            Assert.Equal(level[i], UpgradeManager.Instance.getCurrentTrophyLevel());
        }
        Assert.Equal("MAD BALLIN", UpgradeManager.Instance.getCurrentTrophyLevelName());
    }
}
