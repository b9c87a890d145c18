// Heists: robbery spots, the crew, the compass, the getaway goal, the money and the special tasks.
using System.Linq;
using UnityEngine;
using Xunit;

public class HeistTests
{
    /// <summary>
    /// Spots and Goals share indexes: robbing Spots[i] makes Goals[i] the heist goal.
    /// </summary>
    static readonly string[] Spots = { "GAS STATION", "BANK", "JEWELER" }, Goals = { "FARM", "MOTEL", "DOCKS" };

    /// <summary>
    /// Colour of the car's compass arrow, read from the material of its pointMeTarget.
    /// </summary>
    static Color Arrow(Transform car)
    {
        return car.GetComponent<CompassTarget>().pointMeTarget.GetComponent<Renderer>().material.color;
    }

    /// <summary>
    /// Moves the car into the named place and waits 3 frames for the game to react.
    /// </summary>
    static void DriveInto(Transform car, string place)
    {
        car.position = GameObject.Find(place).transform.position;
        Play.Keys("wait 3");
    }

    [Fact]
    public void CrewBoardsAtTheNearestSpotAndOnlyItsGoalWithTheCrewEndsTheGetaway()
    {
        Transform car = DrivingTests.ToLevel();
        GameManager gm = GameManager.Instance;
        // Lanes lie 60 apart in x around 0, so x = -60, 0 and 60 give lanes 0, 1 and 2; for
        // example, x = 58 gives 0.97, which rounds to 1, lane 2.
        int lane = Mathf.RoundToInt(car.position.x / 60f) + 1;
        Play.Keys("hold W 90");
        // Into the lane's goal (z = -40, radius 24) with no crew: nothing ends.
        Assert.True(car.position.z > -60f);
        Assert.Equal(0, gm.getCurrentMoneyBags());
        // The lane's spot name followed by a newline, together with a red arrow, shows that no
        // robbery is under way yet.
        Assert.Contains(Spots[lane] + "\n", Play.Screen());
        Assert.Equal(Color.red, Arrow(car));
        Play.Keys("hold W 75");
        // The cash machine before the lot broke: its five $1 pickups were collected.
        Assert.Equal("$5", gm.strMoney());
        Assert.Equal(5, Host.Texts().Count(t => t.text == "$1"));
        // Two crew, the lane's goal and a green arrow show that the robbery started at the lot.
        Assert.Equal(2, gm.getCrewCount());
        Assert.Contains("CREW ON BOARD", Play.Screen());
        Assert.Equal(Goals[lane], gm.heistGoal.name);
        Assert.Equal(Color.green, Arrow(car));
        // Steering right for 22 frames and driving on reaches the goal: one bag, the crew out, $5
        // stashed and a multiplier of 1.5.
        Play.Keys("hold D 22", "hold W 80");
        Assert.Equal(1, gm.getCurrentMoneyBags());
        Assert.False(gm.playerCarPopulated);
        Assert.Equal(5, gm.getStashMoney());
        Assert.Equal("x1.5", gm.strMultiplier());
        Robber[] robbers = Object.FindObjectsOfType<Robber>();
        Assert.Equal(2, robbers.Length);
        // The nearest robber's distance is taken before 30 frames; afterwards every robber is
        // further away, and within 200 more frames all are gone.
        float near = robbers.Min(r => (r.transform.position - car.position).magnitude);
        Play.Keys("wait 30");
        Assert.True(robbers.All(r => (r.transform.position - car.position).magnitude > near));
        Play.Keys("wait 200");
        Assert.Empty(Object.FindObjectsOfType<Robber>());
        // The river on the way (z = -70) was crossed.
        Assert.True(PlayerPrefsX.GetBool("desert_task1"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void OneRobberyAtATimeAndOnlyEveryDeliveryCountsABagThenTheCompassGoesToTheExit()
    {
        Transform car = DrivingTests.ToLevel();
        GameManager gm = GameManager.Instance;
        for (int i = 0; i < 3; i++)
        {
            // For each spot, a second spot entered with the crew aboard leaves the goal unchanged.
            // The bag count equals the deliveries made so far, and the goal empties the car.
            DriveInto(car, Spots[i]);
            // A full car robs no other spot.
            DriveInto(car, Spots[(i + 1) % 3]);
            Assert.Equal(Goals[i], gm.heistGoal.name);
            Assert.Equal(i, gm.getCurrentMoneyBags());
            Assert.False(gm.AllBagsCollected());
            DriveInto(car, Goals[i]);
            Assert.False(gm.playerCarPopulated);
        }
        Assert.True(gm.AllBagsCollected());
        Assert.Equal(3, gm.getCurrentMoneyBags());
        Play.Keys("wait 30");
        // With all three bags delivered, the target becomes HIGHWAY within 30 frames, shown by a
        // blue arrow.
        Assert.Equal("HIGHWAY", gm.getTargetPlaceName());
        Assert.Equal(Color.blue, Arrow(car));
        Assert.Contains("0 ROBBERIES LEFT", Play.Screen());
        // The getaway's end heals the car up to the perks' extra HP, and no longer: past the extra
        // life it can still be wrecked.
        UpgradeManager upgrades = UpgradeManager.Instance;
        // With every item active, the getaway's end brings the car to getCurrentMaxHP. Of the two
        // hits of 99, the first is taken by the extra life and the second ends the game.
        for (int i = 0; i < upgrades.getDeckCount(); i++) upgrades.ActivateNextItem();
        Play.Keys("wait 3");
        Assert.Equal(gm.getCurrentMaxHP(), car.GetComponent<Hitpoints>().hp);
        for (int life = 0; life < 2; life++)
        {
            Assert.False(gm.isGameOver());
            car.GetComponent<Hitpoints>().GotHit(99);
            Play.Keys("wait 3");
        }
        Assert.True(gm.isGameOver());
    }

    [Fact]
    public void LootIsKeptOnlyAtTheGoalTimesTheMultiplierAndACivilianDeathTakesItDownToNothing()
    {
        Transform car = DrivingTests.ToLevel();
        GameManager gm = GameManager.Instance;
        // A pickup of 30 shows $30 as loot, and a new CivilianDeath drops it to $0.
        car.SendMessage("PickedMoney", 30);
        Play.Keys("wait 1");
        Assert.Contains("$30\n", Play.Screen() + "\n");
        new GameObject("Dead").AddComponent<CivilianDeath>();
        Assert.Equal("$0", gm.strMoney());
        car.SendMessage("PickedMoney", 10);
        // $10 taken to the bank's goal stashes 10. The next $10, delivered as the second bag at
        // 1.5 times, adds 15: 10 + 15 = 25, which is also the total reward.
        DriveInto(car, Spots[1]);
        DriveInto(car, Goals[1]);
        Assert.Equal(10, gm.getStashMoney());
        car.SendMessage("PickedMoney", 10);
        DriveInto(car, Spots[0]);
        DriveInto(car, Goals[0]);
        Assert.Equal(25, gm.getStashMoney());
        Assert.Equal(25, gm.getTotalReward());
    }

    [Fact]
    public void TheHotelBallsTaskIsReportedOnceWhenItHasRolled100Units()
    {
        Play.ToTitle();
        // With VEGAS set, the menu keys that include LeftArrow lead to the vegas scene.
        PlayerPrefsX.SetBool("VEGAS", true);
        Play.Keys("Return", "wait 10", "LeftArrow", "DownArrow", "Return", "wait 60", "Mouse0", "wait 30");
        Assert.Equal("vegas", Host.activeScene);
        // A push of 60 units per second to the right: after 90 frames the task is still open, by
        // 120 it is saved, and 30 frames later TASK DONE! appears once.
        GameObject.Find("HotelBall").GetComponent<Rigidbody>().AddForce(Vector3.right * 60f, ForceMode.VelocityChange);
        Play.Keys("wait 90");
        Assert.False(PlayerPrefsX.GetBool("vegas_task0"));
        Play.Keys("wait 30");
        Assert.True(PlayerPrefsX.GetBool("vegas_task0"));
        Play.Keys("wait 30");
        Assert.Single(Host.Texts(), t => t.text == "TASK DONE!");
    }
}
