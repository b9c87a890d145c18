// The boot and menu scenes: preload with the managers, the language choice, the title, the
// settings and controls menus, stage select and the loading scene.
using UnityEngine;
using T = ButtonScriptCS.ButtonType;

public static partial class Scenes
{
    /// <summary>The first scene: Loader with the five manager prefabs, the managers that live in
    /// the scene itself, first-launch settings, then on to the language choice.</summary>
    static void Preload()
    {
        // The first five managers go to Loader as prefabs built by the helpers below:
        // GameManagerPrefab and SoundManagerPrefab fill in their fields, while ChallengeManager,
        // NaviManager and UpgradeManager get only their component from Prefab.
        Loader loader = Obj("Loader", Vector3.zero).AddComponent<Loader>();
        loader.gameManager = GameManagerPrefab();
        loader.soundManager = SoundManagerPrefab();
        loader.challengeManager = Prefab<ChallengeManager>("ChallengeManager");
        loader.naviManager = Prefab<NaviManager>("NaviManager");
        loader.upgradeManager = Prefab<UpgradeManager>("UpgradeManager");
        // These managers are not handed to Loader; each is added straight to its own object in
        // this scene.
        Obj("GamepadManager", Vector3.zero).AddComponent<GamepadManager>();
        Obj("GPManager", Vector3.zero).AddComponent<GPManager>();
        Obj("MainosManager", Vector3.zero).AddComponent<MainosManager>();
        Obj("LocalizationManager", Vector3.zero).AddComponent<LocalizationManager>();
        Obj("FirstBootSettings", Vector3.zero).AddComponent<FirstBootSettings>();
        // GoTo is given the key "language", the same target that the title's Language button
        // passes to Column.
        Obj("GoTo", Vector3.zero).AddComponent<GoTo>().whereTo = "language";
        GameObject black = Obj("CameraBlack", Vector3.zero);
        // The camera is made on a child of CameraBlack and handed to it through myCam, so the two
        // objects move and are destroyed together.
        black.AddComponent<CameraBlack>().myCam = Obj("BlackCamera", Vector3.zero, black.transform).AddComponent<Camera>();
    }

    /// <summary>
    /// Makes a named prefab through Host.Prefab and adds just the one component, leaving every
    /// field at its default. The level files use it too, as for the pedestrians' CivilianDeath. The
    /// type parameter is called TComponent because T already stands for ButtonScriptCS.ButtonType
    /// in this file.
    /// </summary>
    static GameObject Prefab<TComponent>(string name) where TComponent : Component
    {
        GameObject prefab = Host.Prefab(name);
        prefab.AddComponent<TComponent>();
        return prefab;
    }

    static GameObject GameManagerPrefab()
    {
        // The order of these calls matters: WeaponsFields and TrafficFields loop over
        // manager.vehicles, so CarPrefabs has to be assigned before them. ShopFields runs first
        // and sees no vehicles.
        GameObject prefab = Host.Prefab("GameManager");
        GameManager manager = prefab.AddComponent<GameManager>();
        ShopFields(manager);
        manager.vehicles = CarPrefabs();
        HeistFields(manager);
        CombatFields(manager);
        WeaponsFields(manager);
        TrafficFields(manager);
        ProgressionFields(manager);
        AdsFields(manager);
        return prefab;
    }

    // The GameManager prefab's fields for each part of the game (heist, combat, weapons, traffic,
    // progression, ads), each set by that part's own file.
    static partial void HeistFields(GameManager manager);
    /// <summary>
    /// These are bodiless partial declarations. When no declaration in the class implements one, C#
    /// removes it along with its call in GameManagerPrefab, so that part's GameManager fields keep
    /// their defaults.
    /// </summary>
    static partial void CombatFields(GameManager manager);
    static partial void WeaponsFields(GameManager manager);
    static partial void TrafficFields(GameManager manager);
    static partial void ProgressionFields(GameManager manager);
    static partial void AdsFields(GameManager manager);

    static GameObject SoundManagerPrefab()
    {
        GameObject prefab = Host.Prefab("SoundManager");
        SoundManager sound = prefab.AddComponent<SoundManager>();
        // kanava and kanava1 each get two channels from Audio. The six other channels get one
        // each, all on the SoundManager prefab itself.
        sound.kanava = new[] { Audio(prefab), Audio(prefab) };
        sound.kanava1 = new[] { Audio(prefab), Audio(prefab) };
        sound.overrideChannel = Audio(prefab);
        sound.skidChannel = Audio(prefab);
        sound.sfxSource = Audio(prefab);
        sound.ambientSource = Audio(prefab);
        sound.musicSource = Audio(prefab);
        sound.speechSource = Audio(prefab);
        sound.bustedMusic = Host.Prefab("BustedMusic");
        // Reflection fills the clips by field name: every public AudioClip field gets Clip of its
        // own name, and every AudioClip[] gets two clips. For example, a field named skid of type
        // AudioClip[] would get skid0 and skid1. Type tests are exact, so List<AudioClip> fields
        // and fields of other types are left alone. This runs after the channels, so it never
        // touches them.
        foreach (var field in typeof(SoundManager).GetFields())
        {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(sound, Clip(field.Name));
            if (field.FieldType == typeof(AudioClip[])) field.SetValue(sound, new[] { Clip(field.Name + "0"), Clip(field.Name + "1") });
        }
        return prefab;
    }

    /// <summary>First boot asks for the language; once chosen, LanguageButton goes on to the title.</summary>
    static void Language()
    {
        MainCamera(new Vector3(0f, 0f, -10f));
        TextMesh label = Text("LanguageLabel", new Vector3(0f, 2f, 0f));
        // The translation component is added to the label and then looked up again with
        // GetComponent to set its key. Both calls act on the same TextTranslation.
        label.gameObject.AddComponent<TextTranslation>().myText = label;
        label.GetComponent<TextTranslation>().languageKey = "lang_language";
        GameObject flag = Obj("LanguageButton", Vector3.zero);
        LanguageButton button = flag.AddComponent<LanguageButton>();
        button.myRend = flag.AddComponent<MeshRenderer>();
        button.myMat = new Material[7];
        // One material per index 0 to 6, each named by casting the index to LanguageButton.Kieli.
        // For an index with no enum member, ToString gives the number itself, such as "6".
        for (int i = 0; i < 7; i++) button.myMat[i] = new Material((Shader)null) { name = ((LanguageButton.Kieli)i).ToString() };
        button.useGamepad = true;
        // Both browse objects drive the same LanguageButton through slaveButton. Only the left one
        // sets negative; the right one keeps its default.
        BrowseLanguage left = Obj("BrowseLeft", new Vector3(-3f, 0f, 0f)).AddComponent<BrowseLanguage>();
        left.slaveButton = button;
        left.negative = true;
        Obj("BrowseRight", new Vector3(3f, 0f, 0f)).AddComponent<BrowseLanguage>().slaveButton = button;
    }

    static void Title()
    {
        Camera cam = MainCamera(new Vector3(0f, 0f, -10f));
        TitleCameras cameras = Obj("TitleCameras", Vector3.zero).AddComponent<TitleCameras>();
        cameras.myCam = cam;
        // The first angle sits at the main camera's own position (0, 0, -10), so switching to it
        // leaves the view where it started.
        cameras.kuvakulmat = new[] { Obj("Angle1", new Vector3(0f, 0f, -10f)).transform, Obj("Angle2", new Vector3(5f, 3f, -12f)).transform };
        Obj("TitleMenuSettings", Vector3.zero).AddComponent<TitleMenuSettings>();
        FxCamera();
        // FixCameraAndroid sits on the TitleCameras object and gets the main camera twice, once as
        // its GameObject and once as its Camera.
        FixCameraAndroid fix = cameras.gameObject.AddComponent<FixCameraAndroid>();
        fix.mainKamera = cam.gameObject;
        fix.kamera = cam;
        TextMesh logo = Text("Logo", new Vector3(0f, 6f, 0f), "CAR HEIST");
        ColorizeText colours = logo.gameObject.AddComponent<ColorizeText>();
        colours.myText = logo;
        colours.useFade = true;
        MyAudioSource jingle = logo.gameObject.AddComponent<MyAudioSource>();
        jingle.audioClip = Clip("titleJingle");
        GameObject tapHint = Obj("TapHint", new Vector3(0f, -6f, 0f));
        tapHint.AddComponent<MouseHide>().rendi = tapHint.AddComponent<MeshRenderer>();
        GameObject padHint = Obj("PadHint", new Vector3(0f, -7f, 0f));
        padHint.AddComponent<MouseHideMulti>().rendi = padHint.AddComponent<MeshRenderer>();
        // Each tuple gives the object name, button type, translation key and target. Quit alone
        // has a null target, and RemapKeys and Language also carry a scene key.
        Column(0f, 4f,
            ("Play", T.GoTo, "lang_play", "stageSelect"),
            ("Garage", T.GoTo, "lang_garage", "shop"),
            ("Settings", T.GoTo, "lang_settings", "settings"),
            ("Controls", T.RemapKeys, "lang_controls", "controls"),
            ("Language", T.Language, "lang_language", "language"),
            ("Quit", T.ExitToSystem, "lang_quit", null),
            ("Stats", T.GoTo, "lang_stats", "stats"),
            ("Trophies", T.GoTo, "lang_trophies", "trophies"),
            ("Tutorial", T.GoTo, "lang_tutorial", "tutorialLoading"));
        TitleAds();
        // FirstRunOnly goes on the tutorial sign's text object, below the menu column.
        Text("TutorialSign", new Vector3(5f, -12.5f, 0f), "NEW? PLAY THE TUTORIAL").gameObject.AddComponent<FirstRunOnly>();
    }

    /// <summary>
    /// TitleAds follows the same partial rule as the field setters: with no implementation, the
    /// call above compiles away.
    /// </summary>
    static partial void TitleAds();

    /// <summary>The camera effects object: kept across scenes, switched by the settings.</summary>
    static void FxCamera()
    {
        // One postVHSPro is shared by FXCamera, CameraTransition and VideoFXSetting, and the
        // vignette made for CameraTransition is reused by VideoFXSetting, so all of them act on
        // the same components.
        GameObject fx = Obj("Camera_FX", Vector3.zero);
        postVHSPro vhs = fx.AddComponent<postVHSPro>();
        // The Camera has to be added before CameraTransition reads it back with GetComponent.
        fx.AddComponent<Camera>();
        fx.AddComponent<FXCamera>().myPostVHS = vhs;
        CameraTransition transition = fx.AddComponent<CameraTransition>();
        transition.myCam = fx.GetComponent<Camera>();
        transition.myPostVHS = vhs;
        transition.myVignet = fx.AddComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
        VideoFXSetting video = fx.AddComponent<VideoFXSetting>();
        video.pVHSPro = vhs;
        video.vignette = transition.myVignet;
        video.tiltShift = fx.AddComponent<UnityStandardAssets.ImageEffects.TiltShift>();
        video.dof = fx.AddComponent<UnityStandardAssets.ImageEffects.DepthOfField>();
        video.antialias = fx.AddComponent<UnityStandardAssets.ImageEffects.Antialiasing>();
    }

    /// <summary>Volumes and the other values change with left and right; the toggles with Return.</summary>
    static void Settings()
    {
        MainCamera(new Vector3(0f, 0f, -10f));
        Obj("ListCamera", Vector3.zero).AddComponent<ListCamera>();
        // Twenty-five buttons. The ones with an empty translation key have no lang_ entry, and
        // none of them has a target.
        ButtonScriptCS[] buttons = Column(0f, 12f,
            ("SFX", T.SFXVolume, "lang_sfx", null),
            ("Music", T.MusicVolume, "lang_music", null),
            ("Ambient", T.AmbientVolume, "lang_ambient", null),
            ("Quality", T.Quality, "lang_quality", null),
            ("FPS", T.FPS, "", null),
            ("Resolution", T.Resolution, "", null),
            ("VideoFX", T.VideoFX, "", null),
            ("DepthBlur", T.DepthBlur, "", null),
            ("MotionBlur", T.MotionBlur, "", null),
            ("Bloom", T.Bloom, "", null),
            ("AmbientOcclusion", T.AmbientOcclusion, "", null),
            ("ChromaticAberration", T.ChromaticAberration, "", null),
            ("Noise", T.Noise, "", null),
            ("Vignette", T.Vignette, "", null),
            ("CRTBlur", T.CRTBlur, "", null),
            ("Weather", T.Weather, "", null),
            ("CarLights", T.CarLights, "", null),
            ("CameraDist", T.CameraDist, "", null),
            ("CameraAngle", T.CameraAngle, "", null),
            ("Compass", T.Compass, "", null),
            ("Difficulty", T.Difficulty, "", null),
            ("Freeride", T.TutorialDisable, "", null),
            ("ResetStats", T.ResetStats, "lang_resetStats", null),
            ("HardReset", T.Reset, "lang_hardReset", null),
            ("Back", T.GoBack, "lang_back", null));
        // Eight button types get horizontalList: the three volumes, Quality, FPS, CameraDist,
        // CameraAngle and Difficulty. Resolution and the effect toggles keep their default.
        foreach (ButtonScriptCS b in buttons)
            if (b.buttonType == T.SFXVolume || b.buttonType == T.MusicVolume || b.buttonType == T.AmbientVolume || b.buttonType == T.Quality
                || b.buttonType == T.CameraDist || b.buttonType == T.CameraAngle || b.buttonType == T.Difficulty || b.buttonType == T.FPS)
                b.horizontalList = true;
        // LightSettingDebug gets an array holding only the one light made here.
        Light[] lights = { Obj("Light", Vector3.zero).AddComponent<Light>() };
        Obj("LightSettingDebug", Vector3.zero).AddComponent<LightSettingDebug>().lights = lights;
    }

    /// <summary>The bindings of the keys and the pad, and their reset.</summary>
    static void Controls()
    {
        MainCamera(new Vector3(0f, 0f, -10f));
        string[] actions = { "Turbo", "Handbrake", "Use Item", "Nudge", "Steer Left", "Steer Right", "Accelerate", "Brake/Reverse" };
        // Eight actions times two bindings makes 16 labels. The first binding sits at x 4 and the
        // second at x 8, while rows run from y 6 for Turbo down to y -1 for Brake/Reverse.
        for (int i = 0; i < actions.Length; i++)
            for (int binding = 0; binding < 2; binding++)
            {
                TextMesh name = Text("Bind" + i + "_" + binding, new Vector3(4f + 4f * binding, 6f - i, 0f));
                RemapName remap = name.gameObject.AddComponent<RemapName>();
                // Only the first binding's label carries the action name as a prefix, such as
                // "Turbo: ". actionID is the array index, so reordering the names changes which
                // prefix sits beside which id.
                remap.prefix = binding == 0 ? actions[i] + ": " : "";
                remap.actionID = i;
                remap.bindingID = binding;
            }
        Text("PhotoModeKeys", new Vector3(-6f, 0f, 0f)).gameObject.AddComponent<BindNamesPhotoMode>();
        // The LB guide and the continue guide each get their own TextMesh through myText.
        TextMesh guide = Text("LBGuide", new Vector3(0f, -4f, 0f));
        guide.gameObject.AddComponent<LBGuide>().myText = guide;
        TextMesh busted = Text("ContinueGuide", new Vector3(0f, -5f, 0f));
        busted.gameObject.AddComponent<BustedTextCtrlDependant>().myText = busted;
        Column(-6f, 6f,
            ("ResetBindings", T.ResetBindings, "lang_resetBindings", null),
            ("Back", T.GoBack, "lang_back", null));
    }

    /// <summary>Stage select: browse the maps (left and right), start the chosen one.</summary>
    static void StageSelect()
    {
        MainCamera(new Vector3(0f, 0f, -10f));
        Obj("StageSelectSettings", Vector3.zero).AddComponent<StageSelectSettings>();
        GameObject model = Obj("MapModel", new Vector3(0f, 8f, 5f));
        model.AddComponent<ResetRotationOnLevelSelect>();
        StageDependentTexture picture = model.AddComponent<StageDependentTexture>();
        picture.rendi = model.AddComponent<MeshRenderer>();
        // One texture per entry of Maps, named after the map, so the array index lines up with
        // Maps.
        picture.stageTexture = new Texture2D[Maps.Length];
        for (int i = 0; i < Maps.Length; i++) picture.stageTexture[i] = new Texture2D { name = Maps[i] };
        TextMesh mapName = Text("MapName", new Vector3(0f, 7f, 0f));
        mapName.gameObject.AddComponent<TextLevelname>().uppercase = true;
        Obj("Trophy", new Vector3(5f, 7f, 0f)).AddComponent<IsGameCompleted>();
        TextMesh completed = Text("CompletedNew", new Vector3(5f, 6f, 0f));
        completed.gameObject.AddComponent<GameCompletedNotifier>().myText = completed;
        GameObject popup = ShopPopup();
        GameObject group = Obj("Buttons", Vector3.zero);
        ButtonScriptCS[] buttons = Column(0f, 4f,
            ("Map", T.LevelSelect, "", null),
            ("Start", T.LevelStart, "lang_start", null),
            ("Challenges", T.GoTo, "lang_challenges", "challengeSelect"),
            ("Back", T.GoBack, "lang_back", null));
        // Passing true keeps each button at the world position Column gave it once it is moved
        // under the Buttons group.
        foreach (ButtonScriptCS b in buttons) b.transform.SetParent(group.transform, true);
        group.AddComponent<ButtonParent>().defaultButton = buttons[0].gameObject;
        // The code reaches the buttons by their place in the tuple list: 0 Map, 1 Start, 3 Back.
        // Reordering the Column entries would wire the popup, the gamepad trigger and the cancel
        // hint to the wrong buttons.
        buttons[0].horizontalList = true;
        buttons[0].uppercase = true;
        buttons[0].gameObject.AddComponent<GamepadTriggerInput>();
        // The popup from ShopPopup is attached only to Start.
        buttons[1].popupGO = popup;
        GamepadButton cancel = Obj("CancelHint", new Vector3(0f, -4f, 0f)).AddComponent<GamepadButton>();
        cancel.myButtonType = GamepadButton.MyButtonType.Cancel;
        // The cancel hint is wired to the Back button.
        cancel.myButton = buttons[3];
    }

    /// <summary>The challenge maps: browse them and see their records.</summary>
    static void ChallengeSelect()
    {
        MainCamera(new Vector3(0f, 0f, -10f));
        GameObject panel = Obj("ArenaRecords", new Vector3(0f, 6f, 0f));
        LevelData data = panel.AddComponent<LevelData>();
        data.levelName = "arena";
        // The three record texts are children of the panel, one unit apart: title at its origin,
        // time one below, score two below.
        data.myTitle = Text("Title", Vector3.zero, "", panel.transform);
        data.timeRecord = Text("TimeRecord", -Vector3.up, "", panel.transform);
        data.scoreRecord = Text("ScoreRecord", 2f * -Vector3.up, "", panel.transform);
        ButtonScriptCS[] buttons = Column(0f, 2f,
            ("Challenge", T.ChallengeSelect, "lang_challenges", null),
            ("Back", T.GoBack, "lang_back", null));
        // Only the Challenge button browses sideways; Back keeps its default.
        buttons[0].horizontalList = true;
    }

    /// <summary>The loading scene: LevelLoader loads the chosen map and waits for a tap. The slide
    /// show steps through its blank slides; its skip hint is the focused button that goes on to the map.</summary>
    static void Loading()
    {
        Camera cam = MainCamera(new Vector3(0f, 0f, -10f));
        // LineCamera gets an end point 2 units up and 2 back from where the camera starts.
        cam.gameObject.AddComponent<LineCamera>().endPoint = Obj("CameraEnd", new Vector3(0f, 2f, -12f)).transform;
        GameObject go = Obj("LevelLoader", Vector3.zero);
        LevelLoader loader = go.AddComponent<LevelLoader>();
        loader.progressbarBG = Obj("ProgressBG", new Vector3(0f, -3f, 0f));
        loader.progressbar = Obj("Progress", new Vector3(0f, -3f, 0f));
        loader.levelname = Text("LevelName", new Vector3(0f, 3f, 0f));
        loader.carname = Text("CarName", new Vector3(0f, 2f, 0f));
        loader.loadingText = Text("LoadingText", new Vector3(0f, -2f, 0f));
        loader.guideText = Text("GuideText", new Vector3(0f, -4f, 0f));
        RandomTips tips = Obj("Tips", new Vector3(0f, -5f, 0f)).AddComponent<RandomTips>();
        tips.myText = Text("TipText", new Vector3(0f, -5f, 0f));
        tips.tips = new[] { "Rob the marked spots, then drive to the goal", "Shoot back with the weapon bought in the garage", "Turbo burns out: use it on the straights" };
        LoadingSlideShow show = Obj("SlideShow", Vector3.zero).AddComponent<LoadingSlideShow>();
        show.myText = Text("SlideNumber", new Vector3(0f, 6f, 0f));
        show.slides = new GameObject[3];
        // Three slides share the same position and differ only in their index.
        for (int i = 0; i < 3; i++) (show.slides[i] = Obj("Slide" + i, new Vector3(0f, 1f, 1f))).AddComponent<MeshRenderer>();
        // The skip button's target is read from PlayerPrefs "CurrentLevel" when the scene is
        // built. If that key was never saved, GetString returns an empty string.
        show.nappi = Button("Skip", T.GoTo, new Vector3(0f, -6f, 0f), "", PlayerPrefs.GetString("CurrentLevel"), true);
        // The slide show's guide text is the Skip button's own text, not a separate TextMesh.
        show.guideText = show.nappi.myText;
    }
}
