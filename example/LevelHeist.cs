// The level's heist: a robbery spot on the road ahead of each spawn spot, each with its
// getaway goal, the exit, the money pickups' pool, the compass on the player's cars and the
// special task of the maps that have one (the hotel ball in vegas, the river jump in desert, with
// a breakable bridge in each lane), and the bank's guide text.
using UnityEngine;
using UnityEngine.AI;

public static partial class Scenes
{
    /// <summary>The cars take the money pickups (MoneyReceiver) and carry the compass: an arrow
    /// coloured by the heist's state and a text with the target's name and distance.</summary>
    static partial void HeistFields(GameManager manager)
    {
        GameObject arrow = Host.Prefab("CompassArrow");
        arrow.AddComponent<CompassArrowColor>().rendi = arrow.AddComponent<MeshRenderer>();
        GameObject text = Host.Prefab("CompassText");
        text.AddComponent<MeshRenderer>();
        text.AddComponent<TextMesh>().characterSize = 0.15f;
        foreach (GameObject car in manager.vehicles)
        {
            car.AddComponent<MoneyReceiver>();
            CompassTarget compass = car.AddComponent<CompassTarget>();
            compass.obuKohteeseen = arrow;
            compass.tekstiKohteeseen = text;
        }
    }

    /// <summary>Ahead of each spawn spot (x = -60, 0, 60; z = -100): a goal (z = -40), then a
    /// robbery spot (z = 20); the exit behind the spawn spots.</summary>
    static partial void LevelHeist()
    {
        GameObject hud = GameObject.Find("HUD");
        GUITester tester = hud.GetComponent<GUITester>();
        tester.bagCount = Text("Bags", new Vector3(8f, 2f, 0f), "", hud.transform);
        tester.targetPlace = Text("TargetPlace", new Vector3(0f, 2f, 0f), "", hud.transform);

        GameObject money = Host.Prefab("Money");
        money.AddComponent<MeshRenderer>();
        ScorePooler pooler = Obj("ScorePooler", Vector3.zero).AddComponent<ScorePooler>();
        pooler.money = money;
        pooler.pickupDistance = 8f;

        GameObject robber = Host.Prefab("Robber");
        robber.AddComponent<Robber>().agent = robber.AddComponent<NavMeshAgent>();
        GameObject label = Host.Prefab("Label", robber.transform);
        label.AddComponent<MeshRenderer>();
        label.AddComponent<TextMesh>().text = "ROBBER";
        string[] spots = { "GAS STATION", "BANK", "JEWELER" }, goals = { "FARM", "MOTEL", "DOCKS" };
        for (int i = 0; i < 3; i++)
            RobberySpot(spots[i], new Vector3(60f * i - 60f, 0f, 20f), Goal(goals[i], new Vector3(60f * i - 60f, 0f, -40f), robber));
        GameObject exit = Obj("ExitZone", new Vector3(0f, 0f, -300f));
        exit.tag = "Exit";
        exit.AddComponent<MyName>().myName = "HIGHWAY";

        string map = MySceneLoader.loadedLevelName();
        if (map == "vegas")
        {
            GameObject ball = Obj("HotelBall", new Vector3(20f, 1f, -60f));
            ball.AddComponent<SphereCollider>().radius = 1f;
            Rigidbody rb = ball.AddComponent<Rigidbody>();
            rb.useGravity = false;
            rb.drag = 0.5f;
            ball.AddComponent<HotelBall>().rb = rb;
        }
        if (map == "desert")
        {
            GameObject river = Obj("River", new Vector3(0f, 0f, -70f));
            BoxCollider water = river.AddComponent<BoxCollider>();
            water.isTrigger = true;
            water.size = new Vector3(200f, 4f, 6f);
            river.AddComponent<JumpOverRiver>();
            for (int i = 0; i < 3; i++) Bridge(new Vector3(60f * i - 60f, 0f, -70f));
        }
        TextMesh guide = Text("BankGuide", new Vector3(0f, 6f, 0f), "ROB THE BANK", GameObject.Find("BANK").transform);
        guide.gameObject.AddComponent<BankGuide>().myText = guide;
    }

    /// <summary>A lane's bridge over the river: it holds until the player's car stays on it for 2 s,
    /// then falls (no faster than LimitVelocity's cap) with its railings, which are held until a
    /// car hits them.</summary>
    static void Bridge(Vector3 position)
    {
        GameObject bridge = Obj("Bridge", position);
        BoxCollider deck = bridge.AddComponent<BoxCollider>();
        deck.isTrigger = true;
        deck.size = new Vector3(8f, 3f, 12f);
        deck.center = new Vector3(0f, 1.5f, 0f);
        Rigidbody rb = bridge.AddComponent<Rigidbody>();
        rb.drag = 1f;
        bridge.AddComponent<BreakableBridge>().rb = rb;
        bridge.AddComponent<LimitVelocity>().rb = rb;
        foreach (float x in new[] { -4.5f, 4.5f })
        {
            GameObject railing = Obj("Railing", new Vector3(x, 0.5f, 0f), bridge.transform);
            railing.AddComponent<BoxCollider>().size = new Vector3(0.3f, 1f, 12f);
            railing.AddComponent<LinkedCollision>().linkedRB = railing.AddComponent<Rigidbody>();
        }
    }

    /// <summary>A spot (tagged ScoreSpawnpoint) robbed by driving into its lot; its building is
    /// highlighted while the spot is in use. A cash machine before the lot breaks at the first hit
    /// and drops its money.</summary>
    static void RobberySpot(string name, Vector3 position, GameObject goal)
    {
        GameObject spot = Obj(name, position);
        spot.tag = "ScoreSpawnpoint";
        BoxCollider lot = spot.AddComponent<BoxCollider>();
        lot.isTrigger = true;
        lot.size = new Vector3(20f, 6f, 10f);
        MoneySpawnpoint robbery = spot.AddComponent<MoneySpawnpoint>();
        robbery.goal = goal;
        spot.AddComponent<MyName>().myName = name;
        GameObject building = Obj("Building", new Vector3(15f, 2f, 0f), spot.transform);
        building.AddComponent<MeshRenderer>();
        Highlight highlight = building.AddComponent<Highlight>();
        highlight.mySpawn = robbery;
        highlight.highlightmat = new Material((Shader)null) { name = "highlight" };
        GameObject atm = Obj("ATM", position + new Vector3(1f, 0.5f, -8f));
        atm.AddComponent<BoxCollider>();
        atm.AddComponent<Breakable>().hitpoints = 1;
    }

    /// <summary>A getaway goal: HeistGoal's trigger, the robber it lets out and the robberies left.</summary>
    static GameObject Goal(string name, Vector3 position, GameObject robber)
    {
        GameObject goal = Obj(name, position);
        SphereCollider trigger = goal.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        HeistGoal heistGoal = goal.AddComponent<HeistGoal>();
        heistGoal.robber = robber;
        heistGoal.myTrigger = trigger;
        goal.AddComponent<MyName>().myName = name;
        TextMesh left = Text("RobberiesLeft", Vector3.up * 6f, "", goal.transform);
        left.gameObject.AddComponent<HeistGoalText>().myText = left;
        return goal;
    }
}
