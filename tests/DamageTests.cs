// Damage: shots and blasts damage what is in range through Osuma; what breaks explodes.
using System.Linq;
using UnityEngine;
using Xunit;

public class DamageTests
{
    [Fact]
    public void ShotFuelDrumBlowsUpAndDamagesTheCrateBesideItNotThePoliceCarBeyond()
    {
        Transform car = DrivingTests.ToLevel();
        GameObject drum = WeaponsTests.Nearest("FuelDrum", car), crate = WeaponsTests.Nearest("Crate", car);
        Hitpoints police = WeaponsTests.Nearest("ParkedPoliceCar", car).GetComponent<Hitpoints>();
        WeaponsTests.Fire(drum, 30);
        Assert.False(drum.activeSelf);
        // The blast is found by its clone name and matched to the drum's x, so it came from the
        // drum and not from another explosion.
        Assert.Contains(Object.FindObjectsOfType<ExplosionDamage>(), b => b.name == "FierySmall(Clone)" && b.transform.position.x == drum.transform.position.x);
        // The crate starts at 3 and loses 2 to the drum's blast, while the police car further away
        // keeps all 3 of its hitpoints.
        Assert.Equal(3 - 2, crate.GetComponent<Breakable>().hitpoints);
        Assert.Equal(3, police.hp);
    }

    // A pooled hit at a point, as a bullet leaves it.
    static void Hit(int type, Vector3 at)
    {
        // getPDamage(type) hands out a pooled hit. Its position is set before SetActive(true), so
        // the damage acts at that point.
        GameObject hit = BulletPooler.current.getPDamage(type);
        hit.transform.position = at;
        hit.SetActive(true);
    }

    [Fact]
    public void HitsDamageByWeaponAndGunsUpPerksWithinTheirRadiusSpareThePlayerAndFellWalkersAndGunmen()
    {
        Transform car = DrivingTests.ToLevel();
        Hitpoints police = WeaponsTests.Nearest("ParkedPoliceCar", car).GetComponent<Hitpoints>();
        // 20 hitpoints leaves room for every hit below without breaking the car.
        police.hp = 20;
        Vector3 side = police.transform.position + new Vector3(-0.9f, 1f, 0f);
        Hit(0, side);
        Hit(2, side);
        // A type 0 hit takes 1 and a type 2 hit takes 3 at the same point: 20 - 1 - 3 = 16.
        Assert.Equal(20 - 1 - 3, police.hp);
        // 2.1 units further left is outside type 2's reach, so the car stays at 16.
        Hit(2, side - Vector3.right * 2.1f);
        Assert.Equal(16, police.hp);
        UpgradeManager upgrades = UpgradeManager.Instance;
        // With every deck item active, the same single type 0 hit now takes 1 + 3 = 4, leaving 12.
        for (int i = 0; i < upgrades.getDeckCount(); i++) upgrades.ActivateNextItem();
        Hit(0, side);
        Assert.Equal(16 - 1 - 3, police.hp);
        int hp = car.GetComponent<Hitpoints>().hp;
        // A type 4 hit at the player car's own position leaves its hitpoints unchanged.
        Hit(4, car.position);
        Assert.Equal(hp, car.GetComponent<Hitpoints>().hp);

        GameManager.Instance.GotMoney(60);
        // One walker that is not a WalkerCop and one WalkerCop each take a type 0 hit, and each is
        // deactivated by it.
        foreach (Walker walker in new[] { Object.FindObjectsOfType<Walker>().First(w => !(w is WalkerCop)), Object.FindObjectOfType<WalkerCop>() })
        {
            Hit(0, walker.transform.position);
            Assert.False(walker.gameObject.activeSelf);
        }
        // The civilian's death cost 50 of the loot (CivilianDeath), the gunman's nothing.
        Assert.Equal("$10", GameManager.Instance.strMoney());
    }

    [Fact]
    public void UsedHitsGoBackToThePoolSoALongFightKeepsDamaging()
    {
        Transform car = DrivingTests.ToLevel();
        Hitpoints police = WeaponsTests.Nearest("ParkedPoliceCar", car).GetComponent<Hitpoints>();
        police.hp = 100;
        for (int i = 0; i < 25; i++)
        {
            Hit(0, police.transform.position + new Vector3(-0.9f, 1f, 0f));
            // Each of the 25 hits is followed by 31 frames, which lets the used hit go back to the
            // pool. Every hit still lands for 1, ending at 75.
            Play.Keys("wait 31");
        }
        Assert.Equal(100 - 25, police.hp);
    }

    [Fact]
    public void PooledHitWithRandomDamageMissesAboutHalfItsUsesNotAllAfterItsFirstMiss()
    {
        Transform car = DrivingTests.ToLevel();
        Hitpoints police = WeaponsTests.Nearest("ParkedPoliceCar", car).GetComponent<Hitpoints>();
        police.hp = 100;
        GameObject hit = BulletPooler.current.getPDamage(1);
        ExplosionDamage blast = hit.GetComponent<ExplosionDamage>();
        blast.randomDamage = true;
        blast.firepowerSkilled = false;
        // The same pooled object is enabled and disabled 20 times, with random damage on and the
        // firepower skill off. The range 70 to 90 allows 5 to 15 damaging uses at 2 each: about
        // half of 20, neither every use nor only the uses before a first miss.
        for (int i = 0; i < 20; i++)
        {
            hit.transform.position = police.transform.position;
            hit.SetActive(true);
            hit.SetActive(false);
        }
        Assert.InRange(police.hp, 100 - 2 * 15, 100 - 2 * 5);
    }

    [Fact]
    public void RammedShedsWallsAndRoofFall()
    {
        Transform car = DrivingTests.ToLevel();
        BreakableBuilding shed = WeaponsTests.Nearest("Shed", car).GetComponent<BreakableBuilding>();
        // Before anything reaches the shed, every part is kinematic. 150 frames later the shed is
        // broken, and every part is non-kinematic and below y = 0.
        Assert.True(shed.myParts.All(p => p.isKinematic));
        Play.Keys("wait 150");
        Assert.True(shed.broken);
        Assert.True(shed.myParts.All(p => !p.isKinematic && p.transform.position.y < 0f));
    }

    /// <summary>A desert bridge holds a car that leaves it within 2 s, and the count starts again;
    /// a car that stays on it for 2 s drops it, the railings going down with it.</summary>
    [Fact]
    public void BridgeFallsWithItsRailingsOnlyUnderACarThatStaysOnItFor2Seconds()
    {
        Transform car = DrivingTests.ToLevel();
        Transform bridge = WeaponsTests.Nearest("Bridge", car).transform, railing = bridge.Find("Railing");
        // onto puts the car 4 units in front of the bridge's centre with zero velocity; the Space
        // holds keep it there with the handbrake.
        System.Action onto = () => { car.position = bridge.position - Vector3.forward * 4f; car.GetComponent<Rigidbody>().velocity = Vector3.zero; };
        onto();
        Play.Keys("hold Space 45");
        // Moving the car 20 units off after 45 frames and then back restarts the count. The next
        // 45 frames alone don't drop the bridge, so the railing is still at y = 0.5.
        car.position = bridge.position - Vector3.forward * 20f;
        Play.Keys("wait 2");
        onto();
        Play.Keys("hold Space 45");
        Assert.Equal(0.5f, railing.position.y, 3);
        Play.Keys("hold Space 45");
        // After 90 frames in a row the bridge is below -1, and the railing keeps its 0.5 offset
        // above it.
        Assert.True(bridge.position.y < -1f);
        Assert.Equal(bridge.position.y + 0.5f, railing.position.y, 3);
    }

    /// <summary>The roadblock that stands from wave 3, given a blast for its removal: hidden at the
    /// level's start, it leaves no blast there.</summary>
    [Fact]
    public void RoadblockThatStandsLaterStartsHiddenWithoutABlast()
    {
        // The build action sets exploPrefab before the level starts. A missing RoadblockBlast
        // clone therefore comes from the hidden start, not from an unset prefab.
        DrivingTests.ToLevel(0, 1, () => GameObject.Find("Roadblock").GetComponent<LevelDependentObstacle>().exploPrefab = Host.Prefab("RoadblockBlast"));
        Assert.False(GameObject.Find("Roadblock").GetComponent<Renderer>().enabled);
        Assert.Null(GameObject.Find("RoadblockBlast(Clone)"));
    }
}
