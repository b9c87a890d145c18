// Sign-in, ads, the revive and the debug tools: the title's sign-in and leaderboard buttons, the
// commercial break, the game-over screen's revive button, the rank on the results, and the debug
// tools: a debug scene (ads panel, FPS, cheat money), the sign-in test panel and a samples scene.
using UnityEngine;
using T = ButtonScriptCS.ButtonType;

public static partial class Scenes
{
    static partial void AdsScenes()
    {
        Host.Scene("commercial", Commercial);
        Host.Scene("debug", DebugScene);
        Host.Scene("gpTest", GPTest);
        Host.Scene("samples", Samples);
    }

    /// <summary>Below the title's menu: the leaderboards, sign in or out as the player is, and a
    /// debug jump in the top right corner.</summary>
    static partial void TitleAds()
    {
        Button("Leaderboards", T.GameCenter, new Vector3(0f, -9.5f, 0f), "lang_leaderboards", null);
        GoogleSignCheck check = Obj("SignCheck", Vector3.zero).AddComponent<GoogleSignCheck>();
        check.signIn = Button("SignIn", T.SignIn, new Vector3(0f, -11f, 0f), "lang_signIn", null).gameObject;
        check.signOut = Button("SignOut", T.SignOut, new Vector3(0f, -11f, 0f), "lang_signOut", null).gameObject;
        DebugJump("DEBUG", "debug", -1);
        Obj("BetaInfo", Vector3.zero).AddComponent<BetaInfo>().doRender = true;
        Obj("MouseCursor", Vector3.zero).AddComponent<MouseCursor>();
    }

    static void DebugJump(string name, string destination, int x, int y = 10)
    {
        DebugGoTo jump = Obj(name, Vector3.zero).AddComponent<DebugGoTo>();
        jump.buttonName = name;
        jump.destination = destination;
        jump.rightSide = x < 0;
        jump.x = x;
        jump.y = y;
    }

    /// <summary>The interstitial, the break's countdown and the older countdown of Mainos.</summary>
    static void Commercial()
    {
        MainCamera(new Vector3(0f, 0f, -10f));
        Text("Break", new Vector3(0f, 3f, 0f), "COMMERCIAL BREAK");
        Obj("CommercialBreak", Vector3.zero).AddComponent<CommercialBreak>().timer = Text("Timer", Vector3.zero);
        Obj("Mainos", Vector3.zero).AddComponent<Mainos>().timer = Text("MainosTimer", new Vector3(0f, -1f, 0f));
    }

    /// <summary>The revive on the game-over screen, the rank on the results, the boost meter on the
    /// HUD; the NPC list key and the layer check on a debug object.</summary>
    static partial void LevelAds()
    {
        TextMesh revive = Text("Revive", new Vector3(0f, -2f, 0f), "", GameObject.Find("GameOver").transform);
        ButtonRewardedVideo button = revive.gameObject.AddComponent<ButtonRewardedVideo>();
        button.myText = revive;
        button.myColl = revive.gameObject.AddComponent<BoxCollider>();
        button.myRend = revive.gameObject.AddComponent<SpriteRenderer>();
        PlayerPrefTextString rank = Text("Rank", new Vector3(0f, 1f, 0f), "", GameObject.Find("Results").transform).gameObject.AddComponent<PlayerPrefTextString>();
        rank.playerPref = "reward_" + Host.activeScene + "_rank";
        rank.myPrefType = PlayerPrefTextString.PrefType.textString;
        rank.prefix = "RANK ";
        rank.doUpdate = true;
        Obj("BoostMeter", new Vector3(-8f, -4f, 0f), GameObject.Find("HUD").transform).AddComponent<DebugBoostMeter>();
        GameObject debug = Obj("LevelDebug", Vector3.zero);
        debug.AddComponent<DebugListNPC>();
        debug.AddComponent<DebugLayerCheck>().checkTagOnly = true;
        debug.GetComponent<DebugLayerCheck>().tagi = "Player";
    }

    // The player's cars record their way for the replay (R at game over).
    static partial void AdsFields(GameManager manager)
    {
        foreach (GameObject car in manager.vehicles) car.AddComponent<Recorder>();
    }

    /// <summary>The ads panel, the FPS counter and the cheat money buttons; jumps to
    /// the sign-in panel, the samples and back to the title.</summary>
    static void DebugScene()
    {
        MainCamera(new Vector3(0f, 0f, -10f));
        Obj("MainosDebug", Vector3.zero).AddComponent<MainosDebug>();
        Obj("FPS", Vector3.zero).AddComponent<DebugFps>().myText = Obj("FPSText", Vector3.zero).AddComponent<GUIText>();
        Obj("CheatButton", Vector3.zero).AddComponent<CheatButton>();
        DebugJump("BACK", "title", -1);
        DebugJump("GP TEST", "gpTest", 704);
        DebugJump("SAMPLES", "samples", 704, 130);
    }

    static void GPTest()
    {
        MainCamera(new Vector3(0f, 0f, -10f));
        Obj("GPTester", Vector3.zero).AddComponent<GPTester>();
        DebugJump("BACK", "debug", 400, 300);
    }

    /// <summary>The test rigs: the car factory, the tween samples, a spawned unit, the trigger
    /// speed tests, the VHS animation, the click target, copies, spheres on the navmesh, the XP bar, and time
    /// held still for the first two seconds.</summary>
    static void Samples()
    {
        Camera cam = MainCamera(new Vector3(0f, 5f, -10f));
        cam.gameObject.AddComponent<CameraAnimTest>().myPostVHS = cam.gameObject.AddComponent<postVHSPro>();
        var ground = Obj("Ground", new Vector3(0f, -0.5f, 0f));
        ground.AddComponent<BoxCollider>().size = new Vector3(100f, 1f, 100f);
        Obj("Target", Vector3.zero).AddComponent<MouseShoot>().target = Obj("Marker", Vector3.zero).transform;
        Obj("MoveSample", new Vector3(-4f, 1f, 0f)).AddComponent<MoveSample>();
        Obj("RotateSample", new Vector3(4f, 1f, 0f)).AddComponent<RotateSample>().gameObject.AddComponent<SampleInfo>();
        Obj("Unit", Vector3.zero).AddComponent<SpawnAI>().gameObject.AddComponent<RandomMover>();
        Obj("Lift", Vector3.zero).AddComponent<LerpOnSpacebarScript>();
        CurvTest curve = Obj("Curve", Vector3.zero).AddComponent<CurvTest>();
        curve.pallo = Obj("Ball", Vector3.zero);
        Obj("Copier", Vector3.zero).AddComponent<DebugDrawMe>().drawable = Obj("Drawable", new Vector3(0f, 0f, 5f));
        Obj("CircleSpawn", new Vector3(20f, 0f, 20f)).AddComponent<DebugCircleSpawn>();
        Obj("EditorOnly", Vector3.zero).AddComponent<DebugEditorOnly>();
        Obj("XPBar", new Vector3(0f, -4f, 0f)).AddComponent<DebugBarAnim>();
        Obj("Delay", Vector3.zero).AddComponent<TestiViive>();
        DebugJump("BACK", "debug", -1);
        Factory();
    }

    /// <summary>Autotehdas: three car bodies, a camera rig, the axle points and lines, two wheels.</summary>
    static void Factory()
    {
        Autotehdas factory = Obj("Autotehdas", Vector3.zero).AddComponent<Autotehdas>();
        factory.car = Obj("FactoryCar", new Vector3(0f, 0f, 30f)).transform;
        factory.carObjects = new GameObject[3];
        for (int i = 0; i < 3; i++) factory.carObjects[i] = Obj("Body" + i, Vector3.zero, factory.car);
        factory.cameraRoot = Obj("FactoryCameraRoot", factory.car.position).transform;
        factory.camera = Obj("FactoryCamera", new Vector3(0f, 2f, -7f), factory.cameraRoot).transform;
        factory.lowerAxisPoints = new Transform[4];
        factory.upperAxisPoints = new Transform[4];
        factory.lineRenderer = new LineRenderer[4];
        for (int i = 0; i < 4; i++)
        {
            factory.lowerAxisPoints[i] = Obj("Lower" + i, Vector3.zero, factory.car).transform;
            factory.upperAxisPoints[i] = Obj("Upper" + i, Vector3.zero, factory.car).transform;
            factory.lineRenderer[i] = Obj("Line" + i, Vector3.zero).AddComponent<LineRenderer>();
            factory.lineRenderer[i].positionCount = 4;
        }
        factory.wheelMesh = new[] { new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(0.3f, 0.8f, 0.8f)) }, new Mesh() };
    }
}
