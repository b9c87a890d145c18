// Leaderboards: sign-in, the round's score on the map's board with its rank, achievements, sign-out.
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

/// <summary>
/// Plays rounds that end in a wreck after a reward and checks the rank the result screen shows and
/// the rank movement saved in prefs, then signs out from the menu and back in on the debug panel by
/// mouse clicks. Another test buys cars in the garage with console output captured, counting how
/// often achievements are reported.
/// </summary>
public class LeaderboardTests
{
    /// <summary>
    /// The reward credited just before the wreck is the score reported for the round; after the
    /// wreck, Return leaves the result screen and the wait lets it finish.
    /// </summary>
    static void Wreck(int reward)
    {
        GameManager.Instance.RewardPlayer(reward);
        GameManager.Instance.getPlayerTransform().GetComponent<Hitpoints>().GotHit(10);
        Play.Keys("wait 5", "Return", "wait 70");
    }

    [Fact]
    public void RoundsRewardGoesOnTheBoardWithItsRankSignOutAndInAgain()
    {
        DrivingTests.ToLevel();
        Assert.True(Social.localUser.authenticated);
        Wreck(500);
        Assert.Contains("RANK #1", Play.Screen());
        Play.Keys("Return", "wait 30");
        Wreck(200);
        Assert.Contains("RANK #2", Play.Screen());
        // The second round's 200 ranks below the first's 500, so the rank drops from #1 to #2 and
        // is saved as a movement of -1.
        Assert.Equal(-1, PlayerPrefs.GetInt("RankMovement"));
        Play.Keys("DownArrow", "Return", "wait 10");
        for (int i = 0; i < 10; i++) Play.Keys("DownArrow");
        Assert.Contains("SIGN OUT", Play.Screen());
        Play.Keys("Return", "wait 3");
        Assert.False(Social.localUser.authenticated);
        Assert.Contains("SIGN IN", Play.Screen());
        Assert.DoesNotContain("SIGN OUT", Play.Screen());
        // Signed in again on the test panel (DEBUG, GP TEST), which reports and ranks its own score.
        Play.Keys("mouse 1200 660", "Mouse0", "wait 5", "mouse 780 660", "Mouse0", "wait 5");
        Play.Keys("mouse 890 610", "Mouse0", "mouse 100 610", "Mouse0", "mouse 100 110", "Mouse0");
        Assert.True(Social.localUser.authenticated);
        Assert.Equal("#1", PlayerPrefs.GetString("YOUR_LEADERBOARD_ID_rank"));
        Play.Keys("mouse 475 370", "Mouse0", "wait 5", "mouse 1200 660", "Mouse0", "wait 5");
        Assert.Contains("SIGN OUT", Play.Screen());
    }

    [Fact]
    public void TheFifthCarBoughtCompletesItsAchievementWhichIsReportedOnce()
    {
        Play.ToTitle();
        Play.Keys("DownArrow", "Return", "wait 20");
        // A large balance means none of the six purchases fails for lack of money.
        GameManager.Instance.RewardPlayer(5000000);
        var log = new System.IO.StringWriter();
        // Console output is captured so the achievement reports can be counted afterwards.
        System.Console.SetOut(log);
        for (int car = 0; car < 6; car++)
        {
            Play.Keys("RightArrow", "RightArrow");
            for (int i = 0; i < 7; i++) Play.Keys("DownArrow");
            Play.Keys("Return", "wait 5", "Return", "wait 5");
            // Climbing back up the seven rows starts each pass from the same row.
            for (int i = 0; i < 7; i++) Play.Keys("UpArrow");
        }
        // Restores auto-flushed standard output for later tests.
        System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        // The two free cars and the six bought.
        Assert.Equal(8, UpgradeManager.Instance.nPurchasedCars());
        Assert.True(GPManager.Instance.IsAchievementComplete("ACHIEVEMENT_ID_CARS_5"));
        // The sixth car reports it again: GPManager knows it is complete and sends nothing.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "Got 1 achievements"));
    }
}
