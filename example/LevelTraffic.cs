// The level's traffic and props: civilian cars on their roads east of the start, people on a
// pavement, a train on its track, parked cars, moving platforms, a bird and the small props; and
// the paints on the GameManager prefab.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The police paints, the people's clothes, and the garage's paint on the player's cars.</summary>
    static partial void TrafficFields(GameManager manager)
    {
        manager.copTextures = Textures("cop", 2);
        manager.humanTextures = Textures("human", 3);
        manager.humanRobberTextures = Textures("robber", 2);
        foreach (GameObject car in manager.vehicles)
        {
            Obj("Body", Vector3.up, car.transform).AddComponent<MeshRenderer>();
            car.AddComponent<RandomTexture>().myType = RandomTexture.PaintType.player;
        }
    }

    static Texture2D[] Textures(string name, int count)
    {
        var textures = new Texture2D[count];
        for (int i = 0; i < count; i++) textures[i] = new Texture2D { name = name + i };
        return textures;
    }

    static Transform[] Path(params Vector3[] points)
    {
        var path = new Transform[points.Length];
        for (int i = 0; i < points.Length; i++) path[i] = Obj("PathNode" + i, points[i]).transform;
        return path;
    }

    static partial void LevelTraffic()
    {
        Traffic();
        LoopTraffic();
        Block();
        Train();
        ParkedCars();
        Platforms();
        Props();
    }

    /// <summary>A road east of the start, with a bend: PathController1 keeps civilian cars on it
    /// near the player, placing again those that leave it.</summary>
    static void Traffic()
    {
        PathController1 road = Obj("Traffic", Vector3.zero).AddComponent<PathController1>();
        road.controlPath = Path(new Vector3(100f, 2f, -40f), new Vector3(100f, 2f, 60f), new Vector3(115f, 2f, 140f),
            new Vector3(100f, 2f, 220f), new Vector3(100f, 2f, 440f));
        CarControl car = Car("CivilianCar");
        PathAgent1 agent = car.gameObject.AddComponent<PathAgent1>();
        agent.carCtrl = car;
        agent.groundLayer = 1 << 15;
        road.common = new[] { car.gameObject };
        road.groundLayer = 1 << 15;
        road.spawnCount = 4;
        road.speed = 6f;
        GameObject lampPost = Obj("LampPost", new Vector3(94f, 3f, 0f));
        lampPost.AddComponent<BoxCollider>().size = new Vector3(0.3f, 6f, 0.3f);
        Breakable post = lampPost.AddComponent<Breakable>();
        post.hitpoints = 1;
        Obj("Lamp", new Vector3(0f, 3f, 0f), lampPost.transform).AddComponent<StreetLight>().myRoot = post;
    }

    /// <summary>A loop further east: PathController2 puts waypoints along it and brings its cars in
    /// at a waypoint out of sight near the player.</summary>
    static void LoopTraffic()
    {
        GameObject seen = Marker("SeenWaypoint");
        seen.AddComponent<MeshRenderer>();
        seen.AddComponent<CurrentVisibility>();
        PathController2 loop = Obj("LoopTraffic", Vector3.zero).AddComponent<PathController2>();
        loop.controlPath = Loop(130f, 210f, -20f, 300f);
        loop.common = new[] { NpcCivilian(Car("LoopCar")) };
        loop.groundLayer = 1 << 15;
        loop.waypointti = seen;
        loop.waypointDist = 40f;
        loop.spawnCount = 2;
    }

    /// <summary>A block beyond the loop: CivilianPathCreator sends cars round its street and people
    /// round its pavement, from waypoint to waypoint.</summary>
    static void Block()
    {
        GameObject marker = Marker("Waypoint");
        CivilianPathCreator street = Obj("Street", Vector3.zero).AddComponent<CivilianPathCreator>();
        street.ID = 2;
        street.controlPath = Loop(240f, 340f, -20f, 220f);
        street.vehicles = new[] { NpcCivilian(Car("StreetCar")) };
        street.markeri = marker;
        street.groundLayer = 1 << 15;
        street.segmentLength = 40f;
        street.everyNth = 8;
        street.teleportAfterLast = false;

        CarControl walker = CivilianBody("Pedestrian", 80f, new Vector3(0.6f, 1.8f, 0.6f), new Vector2(0.2f, 0.3f), RandomTexture.PaintType.humanCivilian);
        walker.topSpeedKMH = 5f;
        walker.maxMotorTorque = 100f;
        walker.gameObject.AddComponent<Walker>().civilianDeath = Prefab<CivilianDeath>("CivilianDeath");
        walker.gameObject.AddComponent<Osuma>().myModule = Osuma.DamageModule.Walker;
        CivilianPathCreator pavement = Obj("Pavement", Vector3.zero).AddComponent<CivilianPathCreator>();
        pavement.ID = 1;
        pavement.controlPath = Loop(270f, 300f, 60f, 120f);
        pavement.vehicles = new[] { NpcCivilian(walker) };
        pavement.markeri = marker;
        pavement.groundLayer = 1 << 15;
        pavement.segmentLength = 10f;
        pavement.everyNth = 9;
        pavement.teleportAfterLast = false;
    }

    /// <summary>A waypoint: a trigger that sends the car heading for it on to the next one.</summary>
    static GameObject Marker(string name)
    {
        GameObject marker = Host.Prefab(name);
        marker.tag = "WaypointCar";
        marker.layer = 2;
        SphereCollider trigger = marker.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        trigger.radius = 3f;
        marker.AddComponent<Waypoint>();
        return marker;
    }

    // A rectangle round the block, closed on its first corner.
    static Transform[] Loop(float west, float east, float south, float north)
    {
        Transform[] corners = Path(new Vector3(west, 2f, south), new Vector3(east, 2f, south), new Vector3(east, 2f, north), new Vector3(west, 2f, north));
        return new[] { corners[0], corners[1], corners[2], corners[3], corners[0] };
    }

    /// <summary>A car of two hitpoints, hit through Osuma.</summary>
    static CarControl Car(string name)
    {
        CarControl car = CivilianBody(name, 1000f, new Vector3(1.8f, 1f, 4f), new Vector2(0.8f, 1.3f), RandomTexture.PaintType.random);
        car.gameObject.AddComponent<Hitpoints>().hp = 2;
        car.gameObject.AddComponent<Osuma>();
        return car;
    }

    /// <summary>A body on layer 18, tagged Civilian, with a steering front axle and a driven rear
    /// axle, painted by its paint type.</summary>
    static CarControl CivilianBody(string name, float mass, Vector3 size, Vector2 wheels, RandomTexture.PaintType paint)
    {
        GameObject car = Host.Prefab(name);
        car.tag = "Civilian";
        car.layer = 18;
        Rigidbody rb = car.AddComponent<Rigidbody>();
        rb.mass = mass;
        rb.drag = 0.5f;
        BoxCollider body = car.AddComponent<BoxCollider>();
        body.size = size;
        body.center = new Vector3(0f, 0.5f + size.y / 2f, 0f);
        car.AddComponent<MeshRenderer>();
        CarControl control = car.AddComponent<CarControl>();
        control.axleInfos.Add(new AxleInfo { leftWheel = Wheel(car, -wheels.x, wheels.y), rightWheel = Wheel(car, wheels.x, wheels.y), steering = true });
        control.axleInfos.Add(new AxleInfo { leftWheel = Wheel(car, -wheels.x, -wheels.y), rightWheel = Wheel(car, wheels.x, -wheels.y), motorized = true });
        car.AddComponent<RandomTexture>().myType = paint;
        return control;
    }

    /// <summary>NPC drives the body from waypoint to waypoint; it does not shoot.</summary>
    static GameObject NpcCivilian(CarControl control)
    {
        GameObject car = control.gameObject;
        NPC npc = car.AddComponent<NPC>();
        npc.npcType = NPC.NPCType.Civilian;
        npc.carCtrl = control;
        npc.myHitpoints = car.GetComponent<Hitpoints>();
        npc.currentVisibility = car.AddComponent<CurrentVisibility>();
        npc.nonShooter = true;
        return car;
    }

    /// <summary>A round track west of the start, closed on its first node: an engine and two wagons
    /// go round it on DOTween paths.</summary>
    static void Train()
    {
        var points = new Vector3[8];
        for (int i = 0; i < points.Length; i++)
        {
            float a = i * Mathf.PI * 2f / points.Length;
            points[i] = new Vector3(-120f + 30f * Mathf.Sin(a), 0.5f, 30f * Mathf.Cos(a));
        }
        Transform[] nodes = Path(points);
        PathCtrl train = Obj("Railway", Vector3.zero).AddComponent<PathCtrl>();
        train.controlPath = new Transform[nodes.Length + 1];
        nodes.CopyTo(train.controlPath, 0);
        train.controlPath[nodes.Length] = nodes[0];
        train.common = new[] { TrainCar("Engine") };
        train.vaunut = new[] { TrainCar("Wagon") };
        train.spawnCount = 3;
        train.useDoTween = true;
    }

    static GameObject TrainCar(string name)
    {
        GameObject car = Host.Prefab(name);
        car.AddComponent<Rigidbody>().isKinematic = true;
        car.AddComponent<BoxCollider>().size = new Vector3(3f, 4f, 20f);
        car.AddComponent<MeshFilter>();
        car.AddComponent<MeshRenderer>();
        TrainPathAgent agent = car.AddComponent<TrainPathAgent>();
        agent.myMesh = new[] { new Mesh { name = name + "0" }, new Mesh { name = name + "1" } };
        return car;
    }

    /// <summary>A row of parking spots west of the start: each one spawns a car by a random rarity,
    /// a sedan of a random paint and colour, a van of its own paint or a police car.</summary>
    static void ParkedCars()
    {
        GameObject sedan = Parked("Sedan", RandomTexture.PaintType.random);
        RandomColor color = sedan.AddComponent<RandomColor>();
        color.paints = new[] { Color.red, Color.blue, Color.white };
        color.meshes = new[] { sedan.GetComponent<Renderer>() };
        GameObject van = Parked("Van", RandomTexture.PaintType.manualPick);
        van.GetComponent<RandomTexture>().specified = RandomTexture.Specified.pakettiauto;
        GameObject police = Parked("PoliceCar", RandomTexture.PaintType.police);
        // The last spot was left without its rare car: ParkedCar cancels it, and it stays empty.
        for (int i = 0; i < 5; i++)
        {
            ParkedCar spot = Obj("ParkingSpot" + i, new Vector3(-30f, 0f, -20f + 10f * i)).AddComponent<ParkedCar>();
            spot.randomRarity = true;
            spot.common = new[] { sedan };
            spot.uncommon = new[] { van };
            if (i < 4) spot.rare = new[] { police };
        }

        // A car of three models: Y shows the next one in a new paint.
        GameObject random = Obj("RandomCar", new Vector3(-30f, 0f, 30f));
        RandomCarObject models = random.AddComponent<RandomCarObject>();
        models.carObject = new GameObject[3];
        for (int i = 0; i < 3; i++) (models.carObject[i] = Obj("Model" + i, Vector3.zero, random.transform)).AddComponent<MeshRenderer>();
        RandomCarMesh meshes = models.carObject[0].AddComponent<RandomCarMesh>();
        meshes.myMesh = models.carObject[0].AddComponent<MeshFilter>();
        meshes.carMesh = new[] { new Mesh { name = "hatchback" }, new Mesh { name = "pickup" } };
    }

    static GameObject Parked(string name, RandomTexture.PaintType paint)
    {
        GameObject car = Host.Prefab(name);
        car.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1f, 4f);
        car.AddComponent<MeshRenderer>();
        car.AddComponent<RandomTexture>().myType = paint;
        return car;
    }

    /// <summary>Two platforms: one goes up and down, the other sideways; pause and photo mode stop
    /// the sideways one.</summary>
    static void Platforms()
    {
        var platform = new GameObject("Platform");
        platform.transform.position = new Vector3(10f, 2f, 0f);
        platform.AddComponent<BoxCollider>().size = new Vector3(4f, 0.5f, 4f);
        platform.AddComponent<PlatformMoverV3>().ySiirtyma = 4f;

        GameObject ferry = Obj("Ferry", new Vector3(-60f, 1f, 60f));
        ferry.AddComponent<BoxCollider>().size = new Vector3(6f, 0.5f, 6f);
        ferry.AddComponent<PlatformMover>().xSiirtyma = 20f;
    }

    /// <summary>A bird beside the railway that the passing train startles, and the small props: a
    /// windmill, a searchlight on the ferry, a flag facing the camera, a neon sign and a sign.</summary>
    static void Props()
    {
        GameObject bird = Obj("Bird", new Vector3(-92f, 0.5f, 0f));
        bird.AddComponent<Animation>();
        bird.AddComponent<SphereCollider>().isTrigger = true;
        bird.GetComponent<SphereCollider>().radius = 3f;
        bird.AddComponent<BirdFlyer>();

        Obj("Windmill", new Vector3(-40f, 8f, 45f)).AddComponent<StartRotation>();
        GameObject searchlight = Obj("Searchlight", new Vector3(-60f, 6f, 80f));
        searchlight.AddComponent<LookAt>().target = GameObject.Find("Ferry").transform;
        GameObject flag = Obj("Flag", new Vector3(-50f, 4f, 80f));
        AxisLookAtCamera facing = flag.AddComponent<AxisLookAtCamera>();
        facing.target = searchlight.transform;
        facing.cameraToLookAt = Camera.main;
        GameObject neon = Obj("Neon", new Vector3(-45f, 5f, -20f));
        TextureAnimator frames = neon.AddComponent<TextureAnimator>();
        neon.AddComponent<MeshRenderer>();
        frames.m_Textures = Textures("neon", 3);
        frames.animateXTranslation = true;
        GameObject lamp = Obj("NeonLamp", new Vector3(-45f, 7f, -20f));
        lamp.AddComponent<SpriteRenderer>();
        lamp.AddComponent<SpriteColorAnimator>().m_Colors = new[] { Color.red, Color.yellow, Color.green };
        Obj("Sign", new Vector3(-45f, 2f, -20f)).AddComponent<Heilunta>();
    }
}
