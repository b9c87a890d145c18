// Progression, the tutorial and photo mode: the stats and trophies menus of the title, the
// tutorial map (the level with the tutorial's hint texts) and its loading scene, and the pause
// menu's photo mode with the HUD that hides in it.
using System.Linq;
using UnityEngine;
using T = ButtonScriptCS.ButtonType;

public static partial class Scenes
{
    static partial void ProgressionScenes()
    {
        Host.Scene("stats", Stats);
        Host.Scene("trophies", Trophies);
        Host.Scene("tutorial", Level);
        Host.Scene("tutorialLoading", () =>
        {
            Loading();
            LevelLoader loader = Object.FindObjectOfType<LevelLoader>();
            loader.manualSelection = true;
            loader.manualLevel = "tutorial";
        });
    }

    /// <summary>A map's stats, shown by up or down and paged by left and right (StatsBrowse), and
    /// the journey book.</summary>
    static void Stats()
    {
        MainCamera(new Vector3(0f, 0f, -10f));
        StatsBrowse browse = Obj("StatsBrowse", Vector3.zero).AddComponent<StatsBrowse>();
        browse.myTitle = Text("MapTitle", new Vector3(0f, 6f, 0f));
        browse.myText = Text("MapStats", new Vector3(0f, 5f, 0f));
        TextMesh journeys = Text("Journeys", Vector3.zero);
        journeys.gameObject.AddComponent<TextJourneyData>().myText = journeys;
        Column(0f, -6f, ("Back", T.GoBack, "lang_back", null));
    }

    /// <summary>The crib: the trophy level of the experience, and the experience itself.</summary>
    static void Trophies()
    {
        MainCamera(new Vector3(0f, 0f, -10f));
        TextMesh level = Text("CribLevel", new Vector3(0f, 4f, 0f));
        level.gameObject.AddComponent<TextTrophyLevel>().myText = level;
        PlayerPrefTextString xp = Text("Experience", new Vector3(0f, 2f, 0f)).gameObject.AddComponent<PlayerPrefTextString>();
        xp.playerPref = "nExperience";
        xp.suffix = " XP";
        Column(0f, -6f, ("Back", T.GoBack, "lang_back", null));
    }

    /// <summary>The pause menu's photo mode button; Escape leaves photo mode (a button without a
    /// label); the HUD's parts hide in it (Backspace hides them too) and the cameras go off. The
    /// tutorial map has the tutorial's hint texts and continue sign over the HUD.</summary>
    static partial void LevelProgression()
    {
        GUIManagerCS gui = GameObject.Find("GUI_Camera").GetComponent<GUIManagerCS>();
        Button("PhotoMode", T.PhotoMode, new Vector3(0f, -3.5f, 0f), "lang_photoMode", parent: gui.pauseMenu.transform).disableIfNotPaused = true;
        ButtonScriptCS exit = Button("ExitPhotoMode", T.ExitPhotoMode, new Vector3(40f, 0f, 0f), "", parent: gui.transform);
        exit.disableIfNotPaused = true;
        GamepadButton escape = exit.gameObject.AddComponent<GamepadButton>();
        escape.myButtonType = GamepadButton.MyButtonType.Cancel;
        escape.myButton = exit;
        gui.gameObject.AddComponent<ToggleComponent>().targetGO = gui.hud.transform.Cast<Transform>()
            .Where(t => t.GetComponent<Remover>() == null).Select(t => t.gameObject).ToArray();
        CameraDirector director = gui.gameObject.AddComponent<CameraDirector>();
        director.main = Camera.main;
        director.UI = gui.GetComponent<Camera>();

        if (MySceneLoader.loadedLevelName() != "tutorial") return;
        Tutoriaali tutorial = Obj("Tutorial", Vector3.zero, gui.transform).AddComponent<Tutoriaali>();
        tutorial.maintitle = Text("HintTitle", new Vector3(0f, 1f, 0f), "", tutorial.transform);
        tutorial.subtitle = Text("Hint", Vector3.zero, "", tutorial.transform);
        tutorial.bg = Obj("HintBG", Vector3.zero, tutorial.transform).AddComponent<MeshRenderer>();
        tutorial.napinTeksti = Text("Continue", new Vector3(0f, -1f, 0f), "", tutorial.transform);
        tutorial.nappi = tutorial.napinTeksti.gameObject;
        tutorial.nappi.SetActive(false);
    }
}
