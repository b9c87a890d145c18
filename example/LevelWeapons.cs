// The level's weapons and damage: a bullet for each weapon of the garage and the hits they leave
// (BulletPooler; the police part may have made its object first), the effects' pools
// (ExplosionPooler), the crosshair on the player's cars, the fire and shockwave prefabs, and beside
// each spawn spot a fuel drum, a crate and a parked police car to shoot, and a shed ahead to ram.
using UnityEngine;

public static partial class Scenes
{
    // Not the player's car (16) nor the player's bullets (14).
    const int NotPlayer = ~((1 << 16) | (1 << 14));

    /// <summary>Seconds between shots by UpgradeManager's weapon index: pistol, shotgun, machine gun,
    /// sniper, grenade, rocket launcher, SMG, short shotgun, flamethrower, heavy pistol, assault
    /// rifle, laser gun, laser; the fire and shockwave prefabs; the cars' crosshair.</summary>
    static partial void WeaponsFields(GameManager manager)
    {
        manager.weaponFireRates = new[] { 0.4f, 0.6f, 0.1f, 1f, 1f, 1.2f, 0.08f, 0.5f, 0.1f, 0.5f, 0.12f, 0.2f, 0.1f };
        manager.flameBullet = Blast("FlameBullet", 1, 2f, false);
        manager.flameBullet.GetComponent<ExplosionDamage>().flammable = true;
        manager.shockwave = Blast("Shockwave", 3, 15f, false);
        manager.shockwave.GetComponent<ExplosionDamage>().useForce = true;
        GameObject crosshair = Host.Prefab("Crosshair");
        MouseHide hide = crosshair.AddComponent<MouseHide>();
        hide.rendi = crosshair.AddComponent<MeshRenderer>();
        crosshair.AddComponent<CrosshairMultiplay>().myMouseHide = hide;
        foreach (GameObject car in manager.vehicles) car.GetComponent<PC>().crosshairPrefab = crosshair;
    }

    static partial void LevelWeapons()
    {
        GameObject holder = GameObject.Find("BulletPooler");
        if (holder == null) holder = Obj("BulletPooler", Vector3.zero);
        BulletPooler pooler = holder.GetComponent<BulletPooler>() ?? holder.AddComponent<BulletPooler>();
        // The police's side, as Unity holds an array left empty.
        pooler.vehicleBullets = pooler.vehicleBullets ?? new GameObject[0];
        pooler.enemyDamage = pooler.enemyDamage ?? new GameObject[0];
        pooler.count = 20;
        // Guns by reach and the hit they leave; the grenade, the crawling rocket, the flame, the lasers.
        pooler.weaponBullets = new[] { Gun(0, 40f, 0), Gun(1, 25f, 1), Gun(2, 40f, 0), Gun(3, 80f, 2), Thrown(),
            Crawler(), Gun(6, 30f, 0), Gun(7, 15f, 1), FlameShot(), Gun(9, 45f, 1), Gun(10, 50f, 0), LaserShot(11), LaserShot(12) };
        // The hits: small, medium, large, a laser's, the blast, the fire, the missile's blast.
        pooler.playerDamage = new[] { Blast("Hit0", 1, 1f), Blast("Hit1", 2, 1.5f), Blast("Hit2", 3, 2f), Blast("LaserHit", 2, 1.5f),
            Blast("Explosion", 3, 6f), Blast("Fire", 1, 2f), Blast("MissileBlast", 40, 8f) };
        pooler.playerDamage[4].GetComponent<ExplosionDamage>().itemSkilled = true;
        pooler.playerDamage[5].GetComponent<ExplosionDamage>().flammable = true;
        pooler.heliKill = Missile();

        ExplosionPooler effects = Obj("ExplosionPooler", Vector3.zero).AddComponent<ExplosionPooler>();
        effects.count = 5;
        effects.circular = Effects("Circular", 3);
        effects.fire = Effects("BurningFire", 1);
        effects.flame = Effects("Flame", 1);
        effects.fiery = new[] { Blast("FierySmall", 2, 4f), Blast("FieryMedium", 2, 6f), Blast("FieryLarge", 3, 8f) };
        foreach (GameObject fiery in effects.fiery) fiery.GetComponent<ExplosionDamage>().mask = -1;
        effects.dusty = Effects("Dusty", 3);
        foreach (GameObject dust in effects.dusty) dust.AddComponent<ParticleTree>().psParent = dust.GetComponent<ParticleSystem>();
        effects.sparkle = Effects("Sparkle", 1);
        effects.electroShock = Effects("ElectroShock", 1);
        effects.flash = Effects("Flash", 1);
        effects.concreteDebris = Effects("ConcreteDebris", 3);
        effects.stoneDebris = Effects("StoneDebris", 3);
        effects.woodDebris = Effects("WoodDebris", 3);
        foreach (GameObject piece in effects.woodDebris) Debris(piece);
        effects.glassDebris = Effects("GlassDebris", 3);
        effects.vehicleDebris = Effects("VehicleDebris", 3);
        effects.policeDebris = Effects("PoliceDebris", 1);
        effects.walkerDebris = Effects("WalkerDebris", 1);

        foreach (GameObject spot in GameObject.FindGameObjectsWithTag("Respawn"))
        {
            Vector3 at = spot.transform.position;
            Target("FuelDrum", at + new Vector3(-15f, 1f, 0f), 1, Breakable.MaterialType.none, Breakable.ExplosionType.fiery);
            Target("Crate", at + new Vector3(-15f, 1f, 3f), 3, Breakable.MaterialType.wood, Breakable.ExplosionType.dusty);
            GameObject car = Obj("ParkedPoliceCar", at + new Vector3(15f, 0f, 0f));
            car.tag = "Enemy";
            BoxCollider body = car.AddComponent<BoxCollider>();
            body.size = new Vector3(1.8f, 1f, 4f);
            body.center = new Vector3(0f, 1f, 0f);
            car.AddComponent<Hitpoints>().hp = 3;
            car.AddComponent<Osuma>();
            Shed(at + new Vector3(0f, 0f, 40f));
        }
    }

    // A shed on the road ahead, whose walls and roof fall when the player's car rams it.
    static void Shed(Vector3 position)
    {
        GameObject shed = Obj("Shed", position);
        BoxCollider outer = shed.AddComponent<BoxCollider>();
        outer.size = new Vector3(4f, 3f, 2f);
        outer.center = new Vector3(0f, 1.5f, 0f);
        BreakableBuilding building = shed.AddComponent<BreakableBuilding>();
        building.colli = outer;
        building.myParts = new Rigidbody[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject part = Obj(i == 0 ? "Walls" : "Roof", new Vector3(0f, 1f + 2f * i, 0f), shed.transform);
            part.AddComponent<BoxCollider>().size = new Vector3(4f, 2f - 1.6f * i, 2f);
            building.myParts[i] = part.AddComponent<Rigidbody>();
        }
    }

    // A small breakable on the Obstacle tag, shot through Osuma's Breakable module.
    static void Target(string name, Vector3 position, int hitpoints, Breakable.MaterialType debris, Breakable.ExplosionType explosive)
    {
        GameObject target = Obj(name, position);
        target.tag = "Obstacle";
        target.AddComponent<BoxCollider>();
        Breakable breakable = target.AddComponent<Breakable>();
        breakable.hitpoints = hitpoints;
        breakable.debris = debris;
        breakable.explosive = explosive;
        breakable.mySize = Breakable.Size.small;
        target.GetComponent<Osuma>().myModule = Osuma.DamageModule.Breakable;
    }

    // Inactive prefabs for the pools: an effect that only shows.
    static GameObject[] Effects(string name, int sizes)
    {
        var prefabs = new GameObject[sizes];
        for (int i = 0; i < sizes; i++)
        {
            prefabs[i] = Host.Prefab(name + i);
            prefabs[i].SetActive(false);
            OneShot(prefabs[i], 3f);
        }
        return prefabs;
    }

    // Debris thrown up and spun as it first shows, its collider off until it falls; it raises dust.
    static void Debris(GameObject piece)
    {
        Forcing forcing = piece.AddComponent<Forcing>();
        forcing.rb = piece.AddComponent<Rigidbody>();
        forcing.colli = piece.AddComponent<BoxCollider>();
        forcing.dir = new Vector3(2f, 6f, 2f);
        forcing.randomize = true;
        forcing.controlCollider = true;
        piece.AddComponent<GetParticle>();
    }

    // A blast that hurts what is in its radius and not the player's car: pooled ones blow when taken
    // from the pool, the others when they are made.
    static GameObject Blast(string name, int damage, float radius, bool pooled = true)
    {
        GameObject blast = Host.Prefab(name);
        ExplosionDamage damager = blast.AddComponent<ExplosionDamage>();
        damager.damage = damage;
        damager.radius = radius;
        damager.pooled = pooled;
        damager.firepowerSkilled = pooled;
        damager.mask = NotPlayer;
        blast.SetActive(!pooled);
        if (pooled) OneShot(blast, 1f);
        return blast;
    }

    // A pooled effect's particles play once and then turn it off, freeing it for the pool.
    static void OneShot(GameObject effect, float seconds)
    {
        ParticleSystem particles = effect.AddComponent<ParticleSystem>();
        particles.duration = seconds;
        particles.loop = false;
        particles.stopAction = ParticleSystemStopAction.Disable;
    }

    // A gun's bullet: boxcast up to its reach, then the hit of its size where it lands.
    static GameObject Gun(int weapon, float reach, int hit)
    {
        GameObject bullet = Bullet("Bullet" + weapon);
        BulletCS shot = bullet.AddComponent<BulletCS>();
        shot.useOnEnable = true;
        shot.shootDistance = reach;
        shot.pooledExplo = hit;
        shot.mask = shot.rayMask = NotPlayer;
        shot.lineRenderer = bullet.AddComponent<LineRenderer>();
        return bullet;
    }

    static GameObject Bullet(string name)
    {
        GameObject bullet = Host.Prefab(name);
        bullet.layer = 14;
        bullet.SetActive(false);
        return bullet;
    }

    // A shot whose script sits on a child, which starts at the aimed root each time it is fired.
    static T Body<T>(GameObject root, float radius) where T : Component
    {
        GameObject body = Host.Prefab("Body", root.transform);
        body.layer = 14;
        body.AddComponent<SphereCollider>().radius = radius;
        body.AddComponent<Rigidbody>();
        body.AddComponent<MeshRenderer>();
        return body.AddComponent<T>();
    }

    // A grenade thrown from a child of the aimed root (it turns to its parent's rotation); the
    // missile flies from its own root, which PC points up.
    static GameObject Thrown()
    {
        GameObject root = Bullet("Thrown");
        Grenade grenade = Arm(Body<Grenade>(root, 0.3f), 4);
        grenade.myRoot = root;
        root.AddComponent<HomingAim>().myGrenade = grenade;
        return root;
    }

    static GameObject Missile()
    {
        GameObject root = Bullet("Missile");
        root.AddComponent<SphereCollider>().radius = 0.3f;
        root.AddComponent<Rigidbody>().useGravity = false;
        Grenade missile = Arm(root.AddComponent<Grenade>(), 6);
        missile.targetHelicopter = true;
        missile.force = 0f;
        missile.rotSpeed = 8f;
        missile.delay = 4f;
        missile.mask = NotPlayer & ~(1 << 15);
        return root;
    }

    static Grenade Arm(Grenade grenade, int hit)
    {
        grenade.rb = grenade.GetComponent<Rigidbody>();
        grenade.pooledExplo = hit;
        grenade.force = 15f;
        grenade.upDir = 0.3f;
        grenade.delay = 2f;
        grenade.mask = NotPlayer;
        return grenade;
    }

    static GameObject Crawler()
    {
        GameObject root = Bullet("Rocket");
        root.AddComponent<SphereCollider>().radius = 0.3f;
        LazyBoy rocket = root.AddComponent<LazyBoy>();
        rocket.rb = root.AddComponent<Rigidbody>();
        rocket.force = 0f;
        rocket.mask = 1 << 15;
        rocket.collisionMask = NotPlayer & ~(1 << 15);
        rocket.triggerDelay = 0.2f;
        rocket.particleChild = Host.Prefab("Trail", root.transform).AddComponent<ParticleSystem>();
        return root;
    }

    static GameObject FlameShot()
    {
        GameObject root = Bullet("FlameShot");
        Flame flame = Body<Flame>(root, 0.5f);
        flame.myRoot = root;
        flame.rb = flame.GetComponent<Rigidbody>();
        flame.rb.useGravity = false;
        flame.myRend = flame.GetComponent<MeshRenderer>();
        flame.force = 20f;
        flame.delay = 0.8f;
        flame.mask = NotPlayer & ~(1 << 15);
        flame.particleChild = Host.Prefab("Smoke", flame.transform).AddComponent<ParticleSystem>();
        flame.GetComponent<SphereCollider>().isTrigger = true;
        return root;
    }

    static GameObject LaserShot(int weapon)
    {
        GameObject root = Bullet("LaserShot" + weapon);
        Laser laser = Body<Laser>(root, 0.3f);
        laser.myRoot = root.transform;
        laser.rb = laser.GetComponent<Rigidbody>();
        laser.rb.useGravity = false;
        laser.myRend = laser.GetComponent<MeshRenderer>();
        laser.force = 40f;
        laser.delay = 1.5f;
        laser.damageType = 3;
        laser.removeOnCollision = true;
        laser.mask = NotPlayer & ~(1 << 15);
        laser.GetComponent<SphereCollider>().isTrigger = true;
        root.AddComponent<IgnoreMaster>().laserScript = laser;
        return root;
    }
}
