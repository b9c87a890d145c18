// The scenes of the start, built in code with the game's own components and the field values
// the scenes would hold. What a component does is the game's; only the layout is the example's.
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        Host.Scene("preload", Preload);
        Host.Scene("language", Language);
        Host.Scene("title", Title);
        Host.Scene("settings", Settings);
        Host.Scene("controls", Controls);
        Host.Scene("stageSelect", StageSelect);
        Host.Scene("challengeSelect", ChallengeSelect);
        Host.Scene("loading", Loading);
        Host.Scene("shop", Shop);
        Host.Scene("perks", Perks);
        foreach (string map in Maps) Host.Scene(map, Level);
        Host.Scene("level", Level);
        ProgressionScenes();
        AdsScenes();
    }

    // The progression and ads scenes, registered by their own files.
    static partial void ProgressionScenes();
    static partial void AdsScenes();

    // ---- building blocks ----

    public static GameObject Obj(string name, Vector3 position, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>A text on screen: a TextMesh with its renderer.</summary>
    public static TextMesh Text(string name, Vector3 position, string text = "", Transform parent = null)
    {
        GameObject go = Obj(name, position, parent);
        go.AddComponent<MeshRenderer>();
        TextMesh mesh = go.AddComponent<TextMesh>();
        mesh.text = text;
        mesh.characterSize = 0.15f;
        return mesh;
    }

    /// <summary>A menu button: tagged "Button" with a box collider, so that focus moves to it by
    /// raycast from its neighbours, and a label.</summary>
    public static ButtonScriptCS Button(string name, ButtonScriptCS.ButtonType type, Vector3 position, string languageKey = "",
        string destination = "title", bool active = false, Transform parent = null)
    {
        TextMesh label = Text(name, position, name, parent);
        GameObject go = label.gameObject;
        go.tag = "Button";
        go.AddComponent<BoxCollider>().size = new Vector3(6f, 1f, 0.5f);
        ButtonScriptCS button = go.AddComponent<ButtonScriptCS>();
        button.buttonType = type;
        button.languageKey = languageKey;
        button.goDestination = destination;
        button.disableIfNotPaused = false;
        button.active = active;
        button.myText = label;
        return button;
    }

    /// <summary>A column of buttons from the top down, the first one selected.</summary>
    public static ButtonScriptCS[] Column(float x, float top, params (string name, ButtonScriptCS.ButtonType type, string key, string destination)[] rows)
    {
        var buttons = new ButtonScriptCS[rows.Length];
        for (int i = 0; i < rows.Length; i++)
            buttons[i] = Button(rows[i].name, rows[i].type, new Vector3(x, top - 1.5f * i, 0f), rows[i].key, rows[i].destination ?? "title", i == 0);
        return buttons;
    }

    public static Camera MainCamera(Vector3 position)
    {
        GameObject go = Obj("Main Camera", position);
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }

    public static AudioSource Audio(GameObject on)
    {
        return on.AddComponent<AudioSource>();
    }

    public static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
