// The level's police: a patrol car parked far up each lane (ram it and the chase is on), the spawner's pools of cop cars, the chase spawnpoints, gunmen on foot round a
// police station between the lanes, a guard at its post, the helicopter's home far north; and
// the enemy bullets and their damage on the GameManager prefab.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The police guns' bullet, where it hits, and the player's cars hit through Osuma.</summary>
    static partial void CombatFields(GameManager manager)
    {
        manager.enemyBullets = new[] { EnemyBullet() };
        manager.enemyDamage = Blast("EnemyDamage", 1.5f);
        foreach (GameObject car in manager.vehicles) car.AddComponent<Osuma>();
    }

    /// <summary>A shot that flies from the gun and deals the enemy damage where it meets the
    /// player; it leaves its shooter alone (IgnoreMaster). Kept inactive: the gun aims it first.</summary>
    static GameObject EnemyBullet()
    {
        GameObject bullet = Host.Prefab("EnemyBullet");
        GameObject shot = Host.Prefab("Shot", bullet.transform);
        BoxCollider box = shot.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(0.4f, 0.4f, 2f);
        Laser laser = shot.AddComponent<Laser>();
        laser.isEnemy = laser.removeOnCollision = true;
        laser.myRoot = bullet.transform;
        laser.mask = 1 << 16;
        laser.rb = shot.AddComponent<Rigidbody>();
        laser.rb.useGravity = false;
        laser.force = 40f;
        bullet.AddComponent<IgnoreMaster>().laserScript = laser;
        bullet.SetActive(false);
        return bullet;
    }

    // A blast hurting the player by the police's wave.
    static GameObject Blast(string name, float radius)
    {
        ExplosionDamage blast = Host.Prefab(name).AddComponent<ExplosionDamage>();
        blast.radius = radius;
        blast.mask = 1 << 16;
        blast.enemySkilled = true;
        return blast.gameObject;
    }

    static partial void LevelPolice()
    {
        BulletPooler pooler = Obj("BulletPooler", Vector3.zero).AddComponent<BulletPooler>();
        pooler.weaponBullets = pooler.vehicleBullets = pooler.playerDamage = pooler.enemyDamage = new GameObject[0];

        SpawnerCS spawner = Obj("PoliceSpawner", Vector3.zero).AddComponent<SpawnerCS>();
        spawner.enemyType = new[] { CopCar("MediumCop", 3, 90f), CopCar("LightCop", 2, 100f), CopCar("HeavyCop", 6, 80f) };
        foreach (Vector3 spot in new[] { new Vector3(0f, 0f, 150f), new Vector3(-150f, 0f, 0f), new Vector3(150f, 0f, 0f) })
        {
            ChaseSpawnpoint point = Obj("ChaseSpawnpoint", spot).AddComponent<ChaseSpawnpoint>();
            point.currVis = point.gameObject.AddComponent<CurrentVisibility>();
            spawner.myList.Add(point.transform);
        }

        GameObject patrol = CopCar("PatrolCar", 3, 90f);
        patrol.GetComponent<NPC>().sleeping = true;
        for (int i = 0; i < 3; i++) Object.Instantiate(patrol, new Vector3(60f * i - 60f, 0f, 300f), Quaternion.identity);

        CarControl gunman = CivilianBody("Gunman", 80f, new Vector3(0.6f, 1.8f, 0.6f), new Vector2(0.2f, 0.3f), RandomTexture.PaintType.humanCivilian);
        gunman.topSpeedKMH = 5f;
        gunman.maxMotorTorque = 100f;
        gunman.gameObject.AddComponent<WalkerCop>();
        gunman.gameObject.AddComponent<Osuma>().myModule = Osuma.DamageModule.WalkerCop;
        Shooting shooting = gunman.gameObject.AddComponent<Shooting>();
        shooting.gunCtrl = Gun(gunman.transform, 0f);
        shooting.sleeping = true;
        CivilianPathCreator beat = Obj("PoliceBeat", Vector3.zero).AddComponent<CivilianPathCreator>();
        beat.ID = 3;
        beat.controlPath = Loop(20f, 40f, 40f, 80f);
        beat.vehicles = new[] { NpcCivilian(gunman) };
        beat.markeri = Marker("BeatWaypoint");
        beat.groundLayer = 1 << 15;
        beat.segmentLength = 10f;
        beat.everyNth = 4;
        beat.teleportAfterLast = false;
        GameObject post = Obj("GuardPost", new Vector3(30f, 0f, 60f));
        NPCStatic guard = post.AddComponent<NPCStatic>();
        guard.gunCtrl = Gun(post.transform, 0f);
        guard.shootDistance = 25f;

        Helicopter();
    }

    /// <summary>A police car of the spawner's pools: NPC drives it at the player and licenses its
    /// gun; Hitpoints and Osuma take the hits; a laser sight shows in a chase.</summary>
    static GameObject CopCar(string name, int hp, float topSpeed)
    {
        CarControl control = CivilianBody(name, 1200f, new Vector3(1.8f, 1f, 4f), new Vector2(0.8f, 1.3f), RandomTexture.PaintType.police);
        GameObject car = control.gameObject;
        car.tag = "Enemy";
        car.layer = 12;
        control.topSpeedKMH = topSpeed;
        car.AddComponent<Hitpoints>().hp = hp;
        car.AddComponent<Osuma>();
        NPC npc = car.AddComponent<NPC>();
        npc.carCtrl = control;
        npc.myHitpoints = car.GetComponent<Hitpoints>();
        npc.currentVisibility = car.AddComponent<CurrentVisibility>();
        npc.gunCtrl = Gun(car.transform, 0f);
        Laserpoint sight = Host.Prefab("LaserSight", car.transform).AddComponent<Laserpoint>();
        sight.alertMode = Laserpoint.AlertMode.cops;
        sight.lineRenderer = sight.gameObject.AddComponent<LineRenderer>();
        return car;
    }

    // A gun shown only while it may fire; it aims level, so its shots (from 1 m above it) fly at
    // a car's height.
    static GunControl Gun(Transform on, float height)
    {
        GameObject gun = Host.Prefab("Gun", on);
        gun.transform.localPosition = Vector3.up * height;
        GunControl control = gun.AddComponent<GunControl>();
        control.shooterMeshes = new Renderer[] { gun.AddComponent<MeshRenderer>() };
        return control;
    }

    /// <summary>Home far north: alerted, it flies over the player, its minigun fires in range and
    /// from a later wave its missiles; hit through Osuma.</summary>
    static void Helicopter()
    {
        GameObject heli = Obj("Helicopter", new Vector3(0f, 40f, 450f));
        heli.tag = "Enemy";
        heli.AddComponent<BoxCollider>().size = new Vector3(3f, 2f, 6f);
        heli.AddComponent<Osuma>().myModule = Osuma.DamageModule.Helicopter;
        Helicopter helicopter = heli.AddComponent<Helicopter>();
        helicopter.gunCtrl = Gun(heli.transform, -1f);
        helicopter.gunCtrl.helicopter = true;
        helicopter.shootDist = 15f;
        helicopter.missile = Blast("HeliMissile", 5f);
    }
}
