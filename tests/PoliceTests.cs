// Police: the chase, the police waves, their guns, the helicopter, the gunmen and the arrest.
using System.Linq;
using UnityEngine;
using Xunit;

public class PoliceTests
{
    static NPC[] Cops()
    {
        return Object.FindObjectsOfType<NPC>().Where(n => n.npcType == NPC.NPCType.Cop && !n.sleeping).ToArray();
    }

    // The player rams the west lane's patrol car far up the road: the chase is on.
    static Transform ToChase(float arrestTime = 4f)
    {
        Transform car = DrivingTests.ToLevel();
        GameManager.Instance.arrestTime = arrestTime;
        car.position = new Vector3(-60f, 0.15f, 265f);
        Play.Keys("hold W 75");
        Assert.True(GameManager.Instance.getChaseStatus());
        return car;
    }

    static bool Fired()
    {
        return Object.FindObjectsOfType<Laser>().Length > 0;
    }

    [Fact]
    public void RammedPatrolStartsTheChaseAWaveChasesUnarmedAndStoppingAmongThemIsBusted()
    {
        Transform car = ToChase();
        GameManager gm = GameManager.Instance;
        Assert.Equal(1, gm.getCurrentWave());
        Assert.Contains("CHASE", Play.Screen());
        for (int i = 0; i < 12; i++) Play.Keys("hold A 30");
        // Wave 1's limit: the woken patrol and two spawned cars, nearer the player than the
        // spawn ring of 69 m; no gun licensed before wave 10.
        NPC[] cops = Cops();
        Assert.Equal(3, cops.Length);
        Assert.True(gm.maxEnemyCountReached());
        Assert.All(cops, c => Assert.True((c.transform.position - car.position).magnitude < 40f));
        Assert.All(cops, c => Assert.False(c.gunCtrl.shooterMeshes[0].enabled));
        Assert.False(Fired());
        // Stopped among them the arrest grows; driving on it falls back; stopped again, busted.
        for (int i = 0; i < 30 && gm.getPoliceArrestPercent() < 0.2f; i++) Play.Keys("hold Space 10");
        float arrest = gm.getPoliceArrestPercent();
        Assert.InRange(arrest, 0.2f, 0.9f);
        Play.Keys("wait 45");
        Assert.True(gm.getPoliceArrestPercent() < arrest);
        for (int i = 0; i < 20 && !gm.isGameOver(); i++) Play.Keys("hold Space 10");
        Assert.True(gm.isGameOver());
        Assert.Equal(3, gm.getPlayerHP());
        Assert.Contains("BUSTED!", Play.Screen());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void SpawnStopsAtTheCapGunsFireFasterAndHitHarderFromWaveElevenRoadblockAndSpikesComeLater()
    {
        Transform car = ToChase(1000f);
        GameManager gm = GameManager.Instance;
        gm.waveTime = 1f;
        gm.maxEnemies = 6;
        Collider roadblock = GameObject.Find("Roadblock").GetComponent<Collider>();
        Assert.False(roadblock.enabled);
        Hitpoints hp = car.GetComponent<Hitpoints>();
        hp.hp = 1000;
        int[] damage = gm.enemyDamage.GetComponent<ExplosionDamage>().enemyDamagePerWave;
        int most = 0, firstFire = 0;
        for (int i = 0; i < 24; i++)
        {
            int wave = gm.getCurrentWave(), before = hp.hp;
            Play.Keys("hold A 15");
            most = System.Math.Max(most, Cops().Length);
            if (firstFire == 0 && Fired()) firstFire = wave;
            // Each hit takes the wave's damage: 3 at wave 1, 7 from wave 10, 10 from wave 20.
            if (wave == gm.getCurrentWave()) Assert.Equal(0, (before - hp.hp) % damage[wave]);
        }
        // No more spawn once the cap is reached; the guns fire only past wave 10.
        Assert.Equal(6, most);
        Assert.InRange(firstFire, 11, 13);
        Assert.True(hp.hp < 1000);
        // The police guns' interval: 0.03 s shorter each wave, never under the gun's 0.1 s.
        Assert.Equal(1f - 0.03f * gm.getCurrentWave(), gm.getNPCFireRate(), 3);
        NPC shooter = Cops().First(c => c.gunCtrl.shooterMeshes[0].enabled);
        Assert.Equal(System.Math.Max(gm.getNPCFireRate(), 0.1f), shooter.gunCtrl.fireRate, 3);
        // From wave 3 the roadblock stands; from wave 15 the spike strip takes a hitpoint.
        Assert.True(roadblock.enabled);
        for (int i = 0; i < 10 && gm.getCurrentWave() < 15; i++) Play.Keys("hold A 15");
        int left = hp.hp;
        car.position = new Vector3(30f, 0.15f, 150f);
        Play.Keys("wait 2");
        Assert.Equal(left - 1, hp.hp);
    }

    [Fact]
    public void TheHelicopterComesToAStillPlayerFiresGoesHomeAfterItsTimeOnlyABigHitDownsItAndARetryFindsItHome()
    {
        Transform car = ToChase(1000f);
        GameManager gm = GameManager.Instance;
        gm.helicopterDuration = 8f;
        Transform heli = GameObject.Find("Helicopter").transform;
        Vector3 home = heli.position;
        // Still for 4 s in a chase: PC calls the helicopter; it flies over the player and fires.
        for (int i = 0; i < 40 && !gm.isHelicopterOnSight(); i++) Play.Keys("hold Space 15");
        Assert.True(gm.isHelicopterAlerted());
        Assert.True((heli.position - car.position).magnitude < 15f);
        for (int i = 0; i < 10 && !gm.isGameOver(); i++) Play.Keys("hold Space 10");
        Assert.True(gm.isGameOver());
        Assert.Equal(0, gm.getPlayerHP());
        // Its flight time is up: home it goes.
        for (int i = 0; i < 20 && (heli.position - home).magnitude > 5f; i++) Play.Keys("wait 30");
        Assert.False(gm.isHelicopterAlerted());
        Assert.True((heli.position - home).magnitude < 5f);

        // Alerted again: a hit under 40 does nothing; 80 brings it down, home at once.
        gm.AlertHelicopters(true);
        Play.Keys("wait 60");
        Osuma osuma = heli.GetComponent<Osuma>();
        osuma.Hit(39, true, false);
        Assert.True(gm.isHelicopterAlerted());
        osuma.Hit(80, true, false);
        Assert.False(gm.isHelicopterAlerted());
        Assert.True((heli.position - home).magnitude < 1f);

        // A retry starts the round with the helicopter at home.
        gm.AlertHelicopters(true);
        Play.Keys("Return", "wait 90", "Return", "wait 60");
        Assert.True(gm.isGameStarted() && !gm.isGameOver());
        Assert.False(gm.isHelicopterAlerted());
    }

    [Fact]
    public void GunmenSleepTillTheChaseThenWalkTheirBeatAndShootThePlayerInRange()
    {
        Transform car = DrivingTests.ToLevel();
        WalkerCop[] gunmen = Object.FindObjectsOfType<WalkerCop>();
        Assert.Equal(3, gunmen.Length);
        Transform[] targets = gunmen.Select(g => g.GetComponent<NPC>().target).ToArray();
        WalkerCop gunman = gunmen[0];
        // Each goes on from the waypoint it was put in, round its beat.
        Play.Keys("hold Space 600");
        for (int i = 0; i < 3; i++) Assert.NotSame(targets[i], gunmen[i].GetComponent<NPC>().target);
        car.position = gunman.transform.position + gunman.transform.right * 5f;
        Play.Keys("hold Space 20");
        Assert.False(Fired());
        GameManager.Instance.AlertCops();
        car.position = gunman.transform.position + gunman.transform.right * 5f;
        Play.Keys("hold Space 20");
        Assert.True(GameManager.Instance.isGameOver());
        Assert.Equal(0, GameManager.Instance.getPlayerHP());
    }

    [Fact]
    public void ACopAtSpeedWithThePlayerFarToItsSideBrakesAndEasesItsTopSpeedIntoTheTurn()
    {
        Transform car = ToChase(1000f);
        Play.Keys("hold Space 60");
        NPC cop = Cops()[0];
        float top = cop.carCtrl.topSpeedKMH;
        // 40 m off, the player 75 degrees to its right, the cop at 15 m/s: the target far to the
        // side brakes it and its steering amplified eases its top speed, whatever its speed.
        cop.transform.position = car.position - Quaternion.Euler(0f, 75f, 0f) * Vector3.forward * 40f;
        cop.transform.rotation = Quaternion.identity;
        cop.carCtrl.rb.velocity = Vector3.forward * 15f;
        Play.Keys("hold Space 1");
        Assert.True(cop.carCtrl.brake > 0.1f);
        Assert.True(cop.carCtrl.topSpeedKMH < top);
    }

    [Fact]
    public void TheSpikeStripTakesOneHitpointFromACarWithTwoCollidersOnIt()
    {
        Transform car = ToChase(1000f);
        // An underbody collider besides the body, both on the strip.
        BoxCollider under = car.gameObject.AddComponent<BoxCollider>();
        under.center = new Vector3(0f, 0.8f, 0f);
        under.size = new Vector3(1.6f, 0.3f, 3.6f);
        Hitpoints hp = car.GetComponent<Hitpoints>();
        hp.hp = 1000;
        GameManager.Instance.waveTime = 0.01f;
        car.position = new Vector3(30f, 0.15f, 150f);
        Play.Keys("wait 2");
        Assert.True(GameManager.Instance.getCurrentWave() >= 15);
        Assert.Equal(999, hp.hp);
    }

    [Fact]
    public void TheGuardAimsAtTheRevivedCar()
    {
        Transform car = DrivingTests.ToLevel();
        car.GetComponent<Hitpoints>().GotHit(3);
        Play.Keys("wait 5", "Q", "wait 10");
        Transform revived = GameManager.Instance.getPlayerTransform();
        Assert.True(car == null && !GameManager.Instance.isGameOver());
        GameManager.Instance.AlertCops();
        NPCStatic guard = Object.FindObjectOfType<NPCStatic>();
        revived.position = guard.transform.position + Vector3.right * 8f;
        Play.Keys("hold Space 20");
        Assert.True(guard.onShootingRange);
        Assert.Equal(1f, guard.gunCtrl.aimX);
    }
}
