// The level's traffic and props: civilian cars on a road, a train on its track, parked cars,
// moving platforms, a bird and the small props; and the paints on the GameManager prefab.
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
        Train();
        ParkedCars();
        Platforms();
        Props();
    }

    /// <summary>A road north-east of the start, with a bend: PathController1 fills it with civilian cars
    /// and brings them back near the player once they leave it.</summary>
    static void Traffic()
    {
        PathController1 traffic = Obj("Traffic", Vector3.zero).AddComponent<PathController1>();
        traffic.controlPath = Path(new Vector3(25f, 2f, -40f), new Vector3(25f, 2f, 60f), new Vector3(40f, 2f, 140f),
            new Vector3(25f, 2f, 220f), new Vector3(25f, 2f, 440f));
        traffic.common = new[] { CivilianCar() };
        traffic.groundLayer = 1 << 15;
        traffic.spawnCount = 4;
        traffic.speed = 6f;
    }

    /// <summary>A civilian car (layer 18) driven along its path by PathAgent1 through CarControl.</summary>
    static GameObject CivilianCar()
    {
        GameObject car = Host.Prefab("CivilianCar");
        car.tag = "Civilian";
        car.layer = 18;
        Rigidbody rb = car.AddComponent<Rigidbody>();
        rb.mass = 1000f;
        rb.drag = 0.5f;
        BoxCollider body = car.AddComponent<BoxCollider>();
        body.size = new Vector3(1.8f, 1f, 4f);
        body.center = new Vector3(0f, 1f, 0f);
        car.AddComponent<MeshRenderer>();
        CarControl control = car.AddComponent<CarControl>();
        control.axleInfos.Add(new AxleInfo { leftWheel = Wheel(car, -0.8f, 1.3f), rightWheel = Wheel(car, 0.8f, 1.3f), steering = true });
        control.axleInfos.Add(new AxleInfo { leftWheel = Wheel(car, -0.8f, -1.3f), rightWheel = Wheel(car, 0.8f, -1.3f), motorized = true });
        car.AddComponent<Hitpoints>().hp = 2;
        PathAgent1 agent = car.AddComponent<PathAgent1>();
        agent.carCtrl = control;
        agent.groundLayer = 1 << 15;
        car.AddComponent<RandomTexture>();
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
            ParkedCar spot = Obj("ParkingSpot" + i, new Vector3(-25f, 0f, -80f + 10f * i)).AddComponent<ParkedCar>();
            spot.randomRarity = true;
            spot.common = new[] { sedan };
            spot.uncommon = new[] { van };
            if (i < 4) spot.rare = new[] { police };
        }

        // A car of three models: Y shows the next one in a new paint.
        GameObject random = Obj("RandomCar", new Vector3(-25f, 0f, -30f));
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

    /// <summary>A bird beside the railway that the passing train startles, and the small props.</summary>
    static void Props()
    {
        GameObject bird = Obj("Bird", new Vector3(-92f, 0.5f, 0f));
        bird.AddComponent<Animation>();
        bird.AddComponent<SphereCollider>().isTrigger = true;
        bird.GetComponent<SphereCollider>().radius = 3f;
        bird.AddComponent<BirdFlyer>();

        Obj("Windmill", new Vector3(-40f, 8f, 20f)).AddComponent<StartRotation>();
        GameObject searchlight = Obj("Searchlight", new Vector3(-60f, 6f, 80f));
        searchlight.AddComponent<LookAt>().target = GameObject.Find("Ferry").transform;
        GameObject flag = Obj("Flag", new Vector3(-50f, 4f, 80f));
        AxisLookAtCamera facing = flag.AddComponent<AxisLookAtCamera>();
        facing.target = searchlight.transform;
        facing.cameraToLookAt = Camera.main;
        GameObject neon = Obj("Neon", new Vector3(-30f, 5f, 0f));
        TextureAnimator frames = neon.AddComponent<TextureAnimator>();
        neon.AddComponent<MeshRenderer>();
        frames.m_Textures = Textures("neon", 3);
        frames.animateXTranslation = true;
        GameObject lamp = Obj("NeonLamp", new Vector3(-30f, 7f, 0f));
        lamp.AddComponent<SpriteRenderer>();
        lamp.AddComponent<SpriteColorAnimator>().m_Colors = new[] { Color.red, Color.yellow, Color.green };
        Obj("Sign", new Vector3(-30f, 2f, 0f)).AddComponent<Heilunta>();
    }
}
