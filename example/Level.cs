// The level: one layout used for every map name. Each part of it (shop, heist, police, weapons,
// traffic, progression, ads) is built by its own file through the hooks below.
using UnityEngine;
using UnityEngine.PostProcessing;
using T = ButtonScriptCS.ButtonType;

public static partial class Scenes
{
    public static readonly string[] Maps = { "desert", "winter", "peaks", "dtroit", "vegas" };

    /// <summary>The ground (layer 15) with three spawn spots, the kill height, the chase camera and
    /// the GUI camera with the HUD, the pause menu and the game-over and results screens. The
    /// player's car comes last: PlayerSpawn2 puts the chosen car of GameManager.vehicles on a spot.</summary>
    public static void Level()
    {
        var ground = new GameObject("Ground") { layer = 15 };
        ground.AddComponent<BoxCollider>().size = new Vector3(1000f, 1f, 1000f);
        ground.transform.position = new Vector3(0f, -0.5f, 0f);

        foreach (Vector3 spot in new[] { new Vector3(0f, 0f, -100f), new Vector3(-60f, 0f, -100f), new Vector3(60f, 0f, -100f) })
            Obj("Respawn", spot).tag = "Respawn";
        Obj("KillPlane", new Vector3(0f, -20f, 0f)).AddComponent<KillPlayerBelowThis>();
        Borders();
        GameObject weather = Obj("Weather", Vector3.zero);
        weather.AddComponent<FollowPlayer>();
        Obj("Rain", new Vector3(0f, 20f, 0f), weather.transform).AddComponent<ParticleSystem>();
        weather.AddComponent<ParticleControl>();
        ChaseCamera();
        GuiCamera();

        LevelShop();
        LevelHeist();
        LevelPolice();
        LevelWeapons();
        LevelTraffic();
        LevelProgression();
        LevelAds();

        Obj("PlayerSpawn", Vector3.zero).AddComponent<PlayerSpawn2>();
    }

    static partial void LevelShop();
    static partial void LevelHeist();
    static partial void LevelPolice();
    static partial void LevelWeapons();
    static partial void LevelTraffic();
    static partial void LevelProgression();
    static partial void LevelAds();

    /// <summary>The map's border on three sides (the far end is a drop): a trigger that bounces the
    /// player's car back, with the dust that goes along with the car while it is inside.</summary>
    static void Borders()
    {
        foreach (Vector3 side in new[] { new Vector3(-490f, 0f, 0f), new Vector3(490f, 0f, 0f), new Vector3(0f, 0f, -490f) })
        {
            GameObject border = Obj("Border", side);
            BoxCollider zone = border.AddComponent<BoxCollider>();
            zone.isTrigger = true;
            zone.size = side.x == 0f ? new Vector3(1000f, 10f, 20f) : new Vector3(20f, 10f, 1000f);
            border.AddComponent<BorderObstacle>().snowdust = Obj("SnowDust", Vector3.zero, border.transform).transform;
        }
    }

    /// <summary>The player's cars for GameManager.vehicles, one for each car of the garage. A car
    /// is a body on layer 16 with a steering front axle and a driven rear axle.</summary>
    public static GameObject[] CarPrefabs()
    {
        var cars = new GameObject[26];
        for (int i = 0; i < cars.Length; i++)
        {
            GameObject car = Host.Prefab("Car" + i);
            car.tag = "Player";
            car.layer = 16;
            Rigidbody rb = car.AddComponent<Rigidbody>();
            rb.mass = 1000f;
            rb.drag = 0.05f;
            BoxCollider body = car.AddComponent<BoxCollider>();
            body.size = new Vector3(1.8f, 1f, 4f);
            body.center = new Vector3(0f, 1f, 0f);
            CarControl control = car.AddComponent<CarControl>();
            control.topSpeedKMH = 100f + 4f * (i % 6);
            control.axleInfos.Add(new AxleInfo { leftWheel = Wheel(car, -0.8f, 1.3f), rightWheel = Wheel(car, 0.8f, 1.3f), steering = true });
            control.axleInfos.Add(new AxleInfo { leftWheel = Wheel(car, -0.8f, -1.3f), rightWheel = Wheel(car, 0.8f, -1.3f), motorized = true });
            PC pc = car.AddComponent<PC>();
            pc.carCtrl = control;
            pc.hp = car.AddComponent<Hitpoints>();
            cars[i] = car;
        }
        return cars;
    }

    static WheelCollider Wheel(GameObject car, float x, float z)
    {
        GameObject wheel = Host.Prefab("Wheel", car.transform);
        wheel.transform.localPosition = new Vector3(x, 0.5f, z);
        return wheel.AddComponent<WheelCollider>();
    }

    /// <summary>The rig root follows the car; the camera looks down at it from its tilt root.</summary>
    static void ChaseCamera()
    {
        GameObject rig = Obj("maincamRoot", Vector3.zero);
        GameObject tilt = Obj("CameraTilt", Vector3.zero, rig.transform);
        Camera cam = MainCamera(Vector3.zero);
        cam.transform.SetParent(tilt.transform, false);
        cam.transform.localPosition = new Vector3(-30f, 50f, 0f);
        Follower follower = rig.AddComponent<Follower>();
        follower.myCamera = cam.transform;
        follower.cameraTiltRoot = tilt.transform;
    }

    /// <summary>GUIManagerCS shows the HUD, the pause menu and the two game-over screens by the phase,
    /// over the VHS noise background while paused or on the results.
    /// The pause menu and the results' choices start inactive, so that their first button takes
    /// the focus when they show.</summary>
    static void GuiCamera()
    {
        GameObject gui = Obj("GUI_Camera", new Vector3(0f, 500f, 0f));
        gui.AddComponent<Camera>();
        gui.AddComponent<PostProcessingBehaviour>();
        GUIManagerCS manager = gui.AddComponent<GUIManagerCS>();
        manager.hud = Hud(gui.transform);
        manager.pauseMenu = Obj("PauseMenu", Vector3.zero, gui.transform);
        Text("Paused", new Vector3(0f, 3f, 0f), "PAUSED", manager.pauseMenu.transform);
        Under(manager.pauseMenu, Column(0f, 1f, ("Resume", T.Pause, "lang_resume", null), ("Retry", T.Retry, "lang_retry", null), ("Quit", T.Quit, "lang_quit", null)));
        manager.pauseMenu.SetActive(false);
        manager.gameOverPhaseOne = GameOver(gui.transform);
        manager.gameOverPhaseTwo = Results(gui.transform);
        manager.VHSBg = Obj("VHSBg", Vector3.zero, gui.transform);
        manager.VHSBg.AddComponent<MeshRenderer>();
        manager.VHSBg.AddComponent<Kohina>();
        manager.varoitusmerkki = Obj("Warning", Vector3.zero, gui.transform);
        manager.kieltomerkki = Obj("Prohibited", Vector3.zero, gui.transform);
    }

    /// <summary>Speed, HP, turbo, money and the chase time; the HP markers are built by GUITester;
    /// the controls' hints and the news ticker.</summary>
    static GameObject Hud(Transform gui)
    {
        GameObject hud = Obj("HUD", Vector3.zero, gui);
        GUITester tester = hud.AddComponent<GUITester>();
        tester.speed = Text("Speed", new Vector3(-8f, 5f, 0f), "", hud.transform);
        tester.hp = Text("HP", new Vector3(-8f, 4f, 0f), "", hud.transform);
        tester.time = Text("ChaseTime", new Vector3(0f, 5f, 0f), "", hud.transform);
        tester.moneyCurrent = Text("Loot", new Vector3(8f, 5f, 0f), "", hud.transform);
        tester.moneyStash = Text("Stash", new Vector3(8f, 4f, 0f), "", hud.transform);
        tester.moneyMultiplier = Text("Multiplier", new Vector3(8f, 3f, 0f), "", hud.transform);
        tester.hpRoot = Obj("HPMarkers", new Vector3(-8f, 3f, 0f), hud.transform).transform;
        tester.hpMarker = Host.Prefab("HPMarker");
        tester.hpMarkerBG = Host.Prefab("HPMarkerBG");
        Bar(hud.transform, "HealthBar", Healthbar.ProgressBar.hp, -2f);
        Bar(hud.transform, "TurboBar", Healthbar.ProgressBar.turbo, -3f);
        TextMesh chase = Text("ChaseSign", new Vector3(0f, 4f, 0f), "CHASE", hud.transform);
        chase.gameObject.AddComponent<Hider>().rendi = chase.GetComponent<Renderer>();
        Text("CrewSign", new Vector3(0f, 3f, 0f), "CREW ON BOARD", hud.transform).gameObject.AddComponent<ChaseUI>();
        TextMesh pause = Text("PauseHint", new Vector3(0f, -5f, 0f), "ESC: PAUSE", hud.transform);
        pause.gameObject.AddComponent<HideWhilePaused>().rendi = pause.GetComponent<Renderer>();
        Text("TurboHint", new Vector3(0f, -6f, 0f), "SHIFT: TURBO  SPACE: HANDBRAKE  S: BRAKE", hud.transform).gameObject.AddComponent<Remover>();
        TextMesh keyboard = Text("KeyboardInfo", new Vector3(0f, -7f, 0f), "", hud.transform);
        KeyboardInfo info = keyboard.gameObject.AddComponent<KeyboardInfo>();
        info.myRend = keyboard.GetComponent<Renderer>();
        info.myText = keyboard;
        Text("News", new Vector3(0f, -4f, 0f), "", hud.transform).gameObject.AddComponent<NewsText>();
        return hud;
    }

    static void Bar(Transform hud, string name, Healthbar.ProgressBar type, float y)
    {
        TextMesh label = Text(name, new Vector3(-8f, y, 0f), "", hud);
        Healthbar bar = label.gameObject.AddComponent<Healthbar>();
        bar.progressBarType = type;
        bar.chaseOnly = false;
        bar.myText = label;
        bar.rendi = label.GetComponent<Renderer>();
    }

    /// <summary>Wrecked: Confirm (Return or Space) goes on to the results.</summary>
    static GameObject GameOver(Transform gui)
    {
        GameObject screen = Obj("GameOver", Vector3.zero, gui);
        Text("Wrecked", new Vector3(0f, 2f, 0f), "WRECKED", screen.transform);
        Text("ContinueHint", Vector3.zero, "PRESS RETURN", screen.transform);
        screen.AddComponent<ButtonBusted>();
        return screen;
    }

    /// <summary>The round's experience and the stash; retry and quit show when the reward count ends.</summary>
    static GameObject Results(Transform gui)
    {
        GameObject screen = Obj("Results", Vector3.zero, gui);
        Text("ResultsTitle", new Vector3(0f, 4f, 0f), "RESULTS", screen.transform);
        TextMesh xp = Text("RoundXP", new Vector3(0f, 3f, 0f), "", screen.transform);
        xp.gameObject.AddComponent<TextXPThisRound>().myText = xp;
        TextMesh stash = Text("ResultStash", new Vector3(0f, 2f, 0f), "", screen.transform);
        PlayerPrefTextString prefText = stash.gameObject.AddComponent<PlayerPrefTextString>();
        prefText.playerPref = "StashMoney";
        prefText.prefix = "STASH $";
        prefText.doUpdate = true;
        TextMesh skip = Text("SkipHint", new Vector3(0f, -3f, 0f), "PRESS RETURN", screen.transform);
        skip.gameObject.AddComponent<BlinkAfterCounter>().myText = skip;
        GameObject choices = Obj("Choices", Vector3.zero, screen.transform);
        Under(choices, Column(0f, 0f, ("ResultRetry", T.Retry, "lang_retry", null), ("ResultQuit", T.Quit, "lang_quit", null)));
        choices.SetActive(false);
        screen.AddComponent<CounterPhase>().hidden = new[] { choices };
        return screen;
    }

    static void Under(GameObject parent, ButtonScriptCS[] buttons)
    {
        foreach (ButtonScriptCS b in buttons) b.transform.SetParent(parent.transform, false);
    }
}
