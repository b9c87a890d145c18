// Weapons: the player's weapons fire toward the aim; the fire rate and the gun's heat.
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponsTests
{
    /// <summary>The screen pixel of a world point.</summary>
    internal static Vector3 Pointer(Vector3 world)
    {
        Transform cam = Camera.main.transform;
        Vector3 p = Quaternion.Inverse(cam.rotation) * (world - cam.position);
        float h = (float)System.Math.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
        return new Vector3((p.x / p.z / (h * aspect) + 1f) / 2f * Screen.width, (p.y / p.z / h + 1f) / 2f * Screen.height, 0f);
    }

    /// <summary>Holds the mouse button on a target for the frames, aiming again each frame; the shots
    /// fired (bullets taken from the pool) are counted.</summary>
    internal static int Fire(GameObject target, int frames)
    {
        return Fire(() => target.activeInHierarchy ? target.transform.position + Vector3.up : (Vector3?)null, frames);
    }

    internal static int Fire(System.Func<Vector3?> aim, int frames)
    {
        int shots = 0;
        var seen = new System.Collections.Generic.HashSet<BulletCS>();
        for (int i = 0; i < frames && aim() != null; i++)
        {
            Host.SetMouse(Pointer(aim().Value));
            Host.SetKey(KeyCode.Mouse0, true);
            Host.Frame();
            var active = Object.FindObjectsOfType<BulletCS>();
            shots += active.Count(b => !seen.Contains(b));
            seen = new System.Collections.Generic.HashSet<BulletCS>(active);
        }
        Host.SetKey(KeyCode.Mouse0, false);
        return shots;
    }

    internal static GameObject Nearest(string name, Transform car)
    {
        return Object.FindObjectsOfType<Transform>().Where(t => t.name == name).OrderBy(t => (t.position - car.position).magnitude).First().gameObject;
    }

    /// <summary>From the garage, where the sedan's first firepower step (free) makes its gun the
    /// shotgun, to the level: the shotgun's hits wreck a parked police car, which explodes and is gone.</summary>
    [Fact]
    public void GarageFirepowerStepGivesTheShotgunWhoseHitsWreckAPoliceCarThatExplodes()
    {
        Play.Start("preload");
        Play.Keys("wait 40", "Return", "wait 5", "DownArrow", "Return", "wait 20");
        Play.Keys("DownArrow", "DownArrow", "DownArrow", "DownArrow", "Return", "DownArrow", "DownArrow", "DownArrow", "Return",
            "wait 40", "DownArrow", "Return", "wait 60", "Mouse0", "wait 30");
        Transform car = GameManager.Instance.getPlayerTransform();
        GameObject police = Nearest("ParkedPoliceCar", car);
        Vector3 at = police.transform.position;
        Assert.Equal(1, Fire(police, 10));
        Assert.Equal(3 - 2, police.GetComponent<Hitpoints>().hp);
        Assert.True(Object.FindObjectsOfType<BulletCS>().All(b => b.name == "Bullet1(Clone)"));
        Fire(police, 30);
        Assert.False(police.activeSelf);
        Assert.Contains(Object.FindObjectsOfType<ExplosionDamage>(), b => b.name == "FieryMedium(Clone)" && (b.transform.position - at).magnitude < 0.2f);
    }

    static void Weapon(int index)
    {
        UpgradeManager.Instance.vehicles[UpgradeManager.Instance.currentVehicleName].firepower = index;
    }

    [Fact]
    public void GunFiresAtItsWeaponsRateOverheatsCoolsDownAndTheFastFirePerkQuickensIt()
    {
        Transform car = DrivingTests.ToLevel();
        System.Func<Vector3?> ahead = () => car.position + car.forward * 12f + car.right * 5f;
        Assert.Equal(4, Fire(ahead, 45));
        Play.Keys("wait 60");
        Weapon(2);
        Assert.Equal(new[] { 15, 0 }, new[] { Fire(ahead, 45), Fire(ahead, 50) });
        Assert.True(Fire(ahead, 30) > 0);
        Play.Keys("wait 60");
        Weapon(0);
        UpgradeManager.Instance.setRateOfFire(0.75f);
        Assert.Equal(5, Fire(ahead, 45));
    }

    /// <summary>A flame's and a laser's colour swing from red at their start toward yellow (there in
    /// half a second), whenever they are fired.</summary>
    [Fact]
    public void FlameAndLaserShotsStartRedAndTurnTowardYellow()
    {
        Transform car = DrivingTests.ToLevel();
        foreach (int weapon in new[] { 11, 8 })
        {
            Weapon(weapon);
            Fire(() => car.position - car.right * 12f, 1);
            Renderer shot = weapon == 8 ? Object.FindObjectOfType<Flame>().myRend : Object.FindObjectOfType<Laser>().myRend;
            Host.Frame();
            Assert.InRange(shot.material.color.g, 0f, 0.1f);
            Host.Frames(3);
            Assert.InRange(shot.material.color.g, 0.2f, 0.3f);
            Play.Keys("wait 25");
        }
    }

    /// <summary>With the chopper defense perk, missiles rise from the stopped car at the helicopter
    /// that has it in sight: two bring it down where it leaves police debris, and it goes home.</summary>
    [Fact]
    public void MissilesShootDownTheHelicopterThatHasThePlayerInSight()
    {
        Transform car = DrivingTests.ToLevel();
        UpgradeManager upgrades = UpgradeManager.Instance;
        for (int i = 0; i < upgrades.getDeckCount() && !upgrades.isItemActive(2); i++) upgrades.ActivateNextItem();
        car.GetComponent<Hitpoints>().hp = 99;
        GameManager.Instance.AlertHelicopters(true);
        for (int i = 0; i < 30 && GameManager.Instance.isHelicopterAlerted(); i++) Play.Keys("hold Space 10");
        Assert.False(GameManager.Instance.isHelicopterAlerted());
        Assert.True((GameObject.Find("Helicopter").transform.position - new Vector3(0f, 7f, 450f)).magnitude < 1f);
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "PoliceDebris0(Clone)" && (t.position - car.position).magnitude < 20f);
    }

    /// <summary>A flame and a crawling rocket are taken from the pool again after their first
    /// shot is gone: the flame's smoke and the rocket's trail go with them again, and the rocket
    /// blows up again.</summary>
    [Fact]
    public void ReusedFlameAndRocketCarryTheirParticlesAndTheRocketBlowsUpAgain()
    {
        Transform car = DrivingTests.ToLevel();
        System.Func<Vector3?> left = () => car.position - car.right * 12f;
        foreach (int weapon in new[] { 8, 5 })
        {
            Weapon(weapon);
            for (int shot = 0; shot < 2; shot++)
            {
                Fire(left, 1);
                Host.Frame();
                Component body = weapon == 8 ? (Component)Object.FindObjectOfType<Flame>() : Object.FindObjectOfType<LazyBoy>();
                ParticleSystem particles = weapon == 8 ? ((Flame)body).particleChild : ((LazyBoy)body).particleChild;
                Assert.True((particles.transform.position - body.transform.position).magnitude < 0.1f);
                Assert.Equal(10f, particles.emission.rate.constantMax);
                Play.Keys("wait 130");
                Assert.False(body.gameObject.activeInHierarchy);
            }
        }
    }

    /// <summary>With a pad, a grenade thrown at the police car the right stick points at homes on
    /// it; the same grenade, thrown to the left next, lands to the left, not back at the wreck.</summary>
    [Fact]
    public void AGrenadeThatHomedOnATargetIsThrownWhereTheStickPointsNextTime()
    {
        Transform car = DrivingTests.ToLevel();
        Weapon(4);
        var pad = new InControl.InputDevice("Pad");
        InControl.InputManager.AttachDevice(pad);
        GameObject police = Nearest("ParkedPoliceCar", car);
        Transform grenade = BulletPooler.current.getBullet(4).GetComponentInChildren<Grenade>(true).transform;
        Throw(pad, grenade, police.transform.position - car.position);
        Assert.False(police.activeSelf);
        Play.Keys("wait 30");
        Vector3 from = car.position, landed = Throw(pad, grenade, -Vector3.right);
        Assert.True(landed.x < from.x - 2f);
        Assert.InRange(landed.z - from.z, -3f, 3f);
    }

    // Holds the right stick toward a direction until the grenade is thrown; where it was last seen
    // before it blew up.
    static Vector3 Throw(InControl.InputDevice pad, Transform grenade, Vector3 direction)
    {
        direction = direction.normalized;
        var stick = new[] { (InControl.InputControlType.RightStickRight, direction.x), (InControl.InputControlType.RightStickLeft, -direction.x),
            (InControl.InputControlType.RightStickUp, direction.z), (InControl.InputControlType.RightStickDown, -direction.z) };
        foreach (var (control, value) in stick) pad.SetControl(control, Mathf.Max(value, 0f));
        for (int i = 0; i < 30 && !grenade.gameObject.activeInHierarchy; i++) Host.Frame();
        foreach (var (control, value) in stick) pad.SetControl(control, 0f);
        Vector3 last = grenade.position;
        for (int i = 0; i < 90 && grenade.gameObject.activeInHierarchy; i++)
        {
            last = grenade.position;
            Host.Frame();
        }
        return last;
    }

    /// <summary>A pooled grenade with a random fuse, set off by nothing but the fuse: thrown again
    /// and again, it always burns between half and all of its 2 s.</summary>
    [Fact]
    public void ARandomFuseStaysBetweenHalfAndAllOfTheDelayWhenTheGrenadeIsThrownAgain()
    {
        Transform car = DrivingTests.ToLevel();
        Weapon(4);
        GameObject root = BulletPooler.current.getBullet(4);
        Grenade grenade = root.GetComponentInChildren<Grenade>(true);
        grenade.randomizeDelay = true;
        grenade.mask = 0;
        for (int i = 0; i < 6; i++)
        {
            Play.Keys("wait 35");
            Fire(() => car.position + car.forward * 12f + car.right * 5f, 1);
            int frames = 0;
            for (; root.activeSelf && frames < 90; frames++) Host.Frame();
            Assert.InRange(frames, 29, 61);
        }
    }
}
