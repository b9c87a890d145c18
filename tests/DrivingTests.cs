// Driving: the chosen car spawns and drives; the car's and the hitpoints' rules.
using System.Linq;
using UnityEngine;
using Xunit;

public class DrivingTests
{
    /// <summary>From the first boot to the desert level with the car chosen in the garage; the
    /// level's own additions, if any, are built after the level.</summary>
    internal static Transform ToLevel(int car = 0, int seed = 1, System.Action build = null)
    {
        // A build action registers the desert scene as Scenes.Level followed by that action, so
        // the additions exist when the level starts.
        Play.Start("preload", seed);
        if (build != null) Host.Scene("desert", () => { Scenes.Level(); build(); });
        Play.Keys("wait 40", "Return", "wait 5");
        // Any car above 0 is set through UpgradeManager partway through the menu keys; car 0 keeps
        // the default.
        if (car > 0) UpgradeManager.Instance.CurrentVehicle(car);
        // The sequence ends with Mouse0 and 30 frames, leaving the level running. Every caller
        // works on the transform returned by GameManager.
        Play.Keys("Return", "wait 10", "DownArrow", "Return", "wait 60", "Mouse0", "wait 30");
        return GameManager.Instance.getPlayerTransform();
    }

    /// <summary>
    /// Joins every host text with '|', so a test can match one text between separators.
    /// </summary>
    static string Screen()
    {
        return string.Join("|", Host.Texts().Select(t => t.text));
    }

    [Fact]
    public void ChosenCarSpawnsOnASpotDrivesSteersAndTheCameraFollows()
    {
        Transform car = ToLevel(1);
        Assert.Equal("desert", Host.activeScene);
        // The car was put at the x of one of the Respawn-tagged spots.
        Assert.Contains(GameObject.FindGameObjectsWithTag("Respawn"), s => s.transform.position.x == car.position.x);
        // Car 1 has 4 hitpoints, one more than the 3 that the default car shows in the HUD tests.
        Assert.Equal(4, car.GetComponent<Hitpoints>().hp);
        float start = car.position.z;
        Play.Keys("wait 60");
        Assert.True(car.position.z > start + 10f);
        Assert.Contains("HP: 4", Screen());
        // The leading '|' ties the regex to the start of a text: a non-zero number followed by
        // KM/H.
        Assert.Matches("\\|[1-9][0-9]* KM/H", "|" + Screen());
        Play.Keys("hold D 20");
        Assert.True(car.forward.x > 0.2f);
        Vector3 rig = GameObject.Find("maincamRoot").transform.position;
        Assert.True((rig - car.position).magnitude < 15f);
    }

    [Fact]
    public void BrakeReversesNudgeOnlyWhenSlowTurboPassesTopSpeedUntilItBurnsOutHandbrakeSlows()
    {
        CarControl car = ToLevel(0, 4).GetComponent<CarControl>();
        Play.Keys("wait 150");
        // With seed 4, 150 frames with no keys reach 95 to 101 km/h; velMag times 3.6 turns units
        // per second into km/h.
        Assert.InRange(car.velMag * 3.6f, 95f, 101f);
        // Q at speed leaves the car grounded, while Q after 150 frames of reversing lifts it: the
        // nudge only acts when the car is slow.
        Play.Keys("Q");
        Assert.True(car.grounded);
        Play.Keys("hold S 150");
        Assert.True(car.localVelocity.z < -0.5f);
        Play.Keys("Q");
        Assert.False(car.grounded);
        // After 180 frames, one frame of LeftShift starts the turbo, which within 45 frames takes
        // the car past 110 km/h.
        Play.Keys("wait 180", "hold LeftShift 1", "wait 45");
        Assert.True(GameManager.Instance.getTurbo());
        float fast = car.velMag;
        Assert.True(fast * 3.6f > 110f);
        // 15 frames of handbrake cut the speed by more than 1 unit per second. The turbo has
        // burned out to 0-0.1 of its gauge and refills to 0.1-0.3 in 30 frames.
        Play.Keys("hold Space 15");
        Assert.True(car.velMag < fast - 1f);
        Assert.False(GameManager.Instance.getTurbo());
        Assert.InRange(GameManager.Instance.getTurboPercent(), 0f, 0.1f);
        Play.Keys("wait 30");
        Assert.InRange(GameManager.Instance.getTurboPercent(), 0.1f, 0.3f);
    }

    [Fact]
    public void HealsStopAtTheMaximumAndEachRequestHealsOnce()
    {
        Transform car = ToLevel();
        Hitpoints hp = car.GetComponent<Hitpoints>();
        GameManager gm = GameManager.Instance;
        // From 3, two hits leave 1. The health bonus gives +1 to 2 and is cleared, a point heal of
        // 5 stops at 3, the percentual heal takes 1 to 2, the restore gives 3, and GainHP(1000)
        // still ends at 3.
        hp.GotHit(2);
        Play.Keys("wait 1");
        gm.setHealthBonus(true);
        Play.Keys("wait 2");
        Assert.Equal(2, hp.hp);
        Assert.False(gm.getHealthBonus());
        gm.setPointHeal(true, 5);
        Play.Keys("wait 2");
        Assert.Equal(3, hp.hp);
        hp.GotHit(2);
        Play.Keys("wait 1");
        gm.setPercentualHeal(true);
        Play.Keys("wait 2");
        Assert.Equal(2, hp.hp);
        gm.setHealthRestore(true);
        Play.Keys("wait 2");
        Assert.Equal(3, gm.getCurrentHP());
        hp.GainHP(1000);
        Assert.Equal(3, hp.hp);
    }

    [Fact]
    public void ExtraLifeIsUsedOnceThenTheCrashEndsTheGame()
    {
        Transform car = ToLevel();
        while (!UpgradeManager.Instance.isItemActive(4)) UpgradeManager.Instance.ActivateNextItem();
        Play.Keys("wait 60");
        Hitpoints hp = car.GetComponent<Hitpoints>();
        // Losing all hitpoints with item 4 active uses the extra life instead of ending the game,
        // and the repaired car is raised above y = 3.
        hp.GotHit(hp.hp);
        Play.Keys("wait 2");
        Assert.False(GameManager.Instance.isGameOver());
        Assert.True(GameManager.Instance.isExtraLifeUsed());
        // Repaired before the perks are reset: full with the perks' extra HP.
        Assert.True(hp.hp >= GameManager.Instance.getCurrentMaxHP());
        Assert.True(car.position.y > 3f);
        // A second loss of all hitpoints ends the game.
        hp.GotHit(hp.hp);
        Play.Keys("wait 2");
        Assert.True(GameManager.Instance.isGameOver());
    }

    /// <summary>Under an overpass the ray from above meets the overpass first: the car is put on
    /// the spot itself.</summary>
    [Fact]
    public void CarSpawnsOnItsSpotUnderAnOverpass()
    {
        Transform car = ToLevel(0, 1, () =>
        {
            // An overpass 20 by 40 units in x and z, 8 units above every spot, is the first thing
            // a downward ray meets. The car must still end up between y 0 and 1.
            foreach (GameObject spot in GameObject.FindGameObjectsWithTag("Respawn"))
            {
                GameObject overpass = new GameObject("Overpass");
                overpass.AddComponent<BoxCollider>().size = new Vector3(20f, 1f, 40f);
                overpass.transform.position = spot.transform.position + Vector3.up * 8f;
            }
        });
        Assert.InRange(car.position.y, 0f, 1f);
    }

    /// <summary>With one pad plugged in and cars that carry no crosshair, the car still brakes and
    /// backs up on the pad's left trigger.</summary>
    [Fact]
    public void WithOnePadACarWithoutACrosshairBrakes()
    {
        CarControl car = ToLevel(0, 1, () =>
        {
            // Every vehicle loses its crosshair prefab before the level starts.
            foreach (GameObject vehicle in GameManager.Instance.vehicles) vehicle.GetComponent<PC>().crosshairPrefab = null;
        }).GetComponent<CarControl>();
        var pad = new InControl.InputDevice("Pad");
        InControl.InputManager.AttachDevice(pad);
        // The left trigger, held at full for 150 frames, must take the car backwards faster than
        // 0.5 along its own forward axis.
        pad.SetControl(InControl.InputControlType.LeftTrigger, 1f);
        Play.Keys("wait 150");
        Assert.True(car.localVelocity.z < -0.5f);
    }
}
