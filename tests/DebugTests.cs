// Debug: the debug tools, through the title's debug jump and in the level.
using System.Linq;
using UnityEngine;
using Xunit;

public class DebugTests
{
    // Clicks the OnGUI button at screen pixel (x, y), counted from the bottom left.
    static void Click(int x, int y) => Play.Keys("mouse " + x + " " + y, "Mouse0", "wait 5");

    /// <summary>
    /// Returns the first active component of type T, or null when there is none.
    /// </summary>
    static T Find<T>() where T : Component => Object.FindObjectOfType<T>();

    [Fact]
    public void DebugSceneCountsFpsCheatsMoneyAndDrivesTheAds()
    {
        Play.ToTitle();
        // The cursor is hidden at the title, shown after the mouse moves, and hidden again after
        // 70 more frames without movement.
        Assert.False(Cursor.visible);
        Play.Keys("mouse 600 300", "wait 40");
        Assert.True(Cursor.visible);
        Play.Keys("wait 70");
        Assert.False(Cursor.visible);
        // Without one pad, a held mouse button hides the tap hint; the pad hint stays.
        Host.SetKey(KeyCode.Mouse0, true);
        Play.Keys("wait 1");
        Assert.False(GameObject.Find("TapHint").GetComponent<Renderer>().enabled);
        Assert.True(GameObject.Find("PadHint").GetComponent<Renderer>().enabled);
        Host.SetKey(KeyCode.Mouse0, false);
        // The button at (1200, 660) opens the debug scene from the title; in the debug scene, the
        // same spot leads back to the title.
        Click(1200, 660);
        Assert.Equal("debug", Host.activeScene);
        Play.Keys("wait 20");
        Assert.Equal("30.0FPS", Find<GUIText>().text);
        // The button at (50, 675) sets the stash to 999999, and the one at (50, 605) sets it back
        // to 0.
        Click(50, 675);
        Assert.Equal(999999, GameManager.Instance.getStashMoney());
        Click(50, 605);
        Assert.Equal(0, GameManager.Instance.getStashMoney());
        // Shown after it was destroyed, the interstitial is not there; asked for again, it shows.
        Click(300, 126);
        Click(300, 252);
        Assert.Equal("Show Interstitial\nnot loaded, shown 0", MainosManager.Instance.strInterstitialStatus());
        Click(300, 378);
        Click(300, 252);
        Assert.Equal("Show Interstitial\nready, shown 1", MainosManager.Instance.strInterstitialStatus());
        // A video watched outside a game over revives nothing.
        Click(900, 252);
        Assert.EndsWith("ready, rewarded 1", MainosManager.Instance.strRewardedStatus());
        Assert.False(GameManager.Instance.isExtraLifeUsed());
        Click(1200, 660);
        Assert.Equal("title", Host.activeScene);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void LevelToolsMeterTheBoostListNpcsAndTheCarAndReplayTheWreck()
    {
        Transform car = DrivingTests.ToLevel();
        Transform meter = GameObject.Find("BoostMeter").transform;
        // 30 frames of throttle and then 20 of turbo use up some boost. The meter's x scale must
        // match the boost fraction to two decimals.
        Play.Keys("hold W 30", "hold LeftShift 20");
        Assert.True(GameManager.Instance.getBoostPercent() < 1f);
        Assert.Equal(GameManager.Instance.getBoostPercent(), meter.localScale.x - 0f, 2);
        Assert.Contains(car.gameObject, Find<DebugLayerCheck>().lista);
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        Play.Keys("I");
        System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Matches("NPC cars: [1-9][0-9]*/[1-9]", log.ToString());
        Play.Keys("hold W 120");
        Vector3 wreck = car.position;
        car.GetComponent<Hitpoints>().GotHit(10);
        // R after the wreck removes the PC component and puts the car more than 10 units behind
        // the wreck's z. After 320 frames the replay has brought it within 3 units of the wreck.
        Play.Keys("wait 5", "R", "wait 1");
        Assert.Null(car.GetComponent<PC>());
        Assert.True(car.position.z < wreck.z - 10f);
        Play.Keys("wait 320");
        Assert.True((car.position - wreck).magnitude < 3f);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void SamplesRunAfterTimeIsHeldForTwoSeconds()
    {
        Play.ToTitle();
        Click(1200, 660);
        // Clicking (1200, 660) and then (780, 540) opens the samples scene, which starts with a
        // time scale of 0.
        Click(780, 540);
        Assert.Equal("samples", Host.activeScene);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(GameObject.Find("EditorOnly"));
        // After 70 frames the time scale is 1, and 30 more frames let each sample move away from
        // its start.
        Play.Keys("wait 70");
        Assert.Equal(1f, Time.timeScale);
        Play.Keys("wait 30");
        Assert.NotEqual(-4f, GameObject.Find("MoveSample").transform.position.x);
        Assert.NotEqual(Quaternion.identity, GameObject.Find("RotateSample").transform.rotation);
        Assert.True(GameObject.Find("Lift").transform.position.y < 0f);
        Assert.True(GameObject.Find("Ball").transform.position.x > 0.5f);
        Assert.NotEqual(240f, Camera.main.GetComponent<postVHSPro>().screenLinesNum);
        // A click at (640, 100) puts the Marker at z ≈ 2, and the two Returns build the FactoryCar
        // with four wheel colliders and one Rigidbody.
        Click(640, 100);
        Assert.Equal(2f, GameObject.Find("Marker").transform.position.z, 1);
        Play.Keys("Return", "Return");
        Assert.Equal(4, GameObject.Find("FactoryCar").GetComponentsInChildren<WheelCollider>().Length);
        Assert.Single(GameObject.Find("FactoryCar").GetComponents<Rigidbody>());
        Play.Keys("wait 300");
        Assert.False(GameObject.Find("Unit"));
        Assert.True(Object.FindObjectsOfType<Rigidbody>().Length > 20);
        Assert.Equal(11, GameObject.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("Drawable")));
        Assert.Empty(Host.errors);
    }

    /// <summary>The car factory has measurements for three cars: a fourth body can't be chosen, and
    /// the chosen car stays shown and adjustable.</summary>
    [Fact]
    public void FactoryChoosesOnlyTheCarsItHasMeasurementsFor()
    {
        Play.ToTitle();
        Click(1200, 660);
        Click(780, 540);
        Autotehdas factory = Find<Autotehdas>();
        // Body3 is added as a fourth entry in carObjects. Alpha4 tries to choose it and UpArrow
        // adjusts, yet body 1, chosen by Alpha2, stays active and nothing logs an error.
        factory.carObjects = factory.carObjects.Concat(new[] { new GameObject("Body3") }).ToArray();
        Play.Keys("Alpha2", "Alpha4", "hold UpArrow 5");
        Assert.True(factory.carObjects[1].activeSelf);
        Assert.Empty(Host.errors);
    }
}
