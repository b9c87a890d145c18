// Test helper: starts the example's scenes on a fresh engine with a prefs file of the test's own,
// and runs commands as the start reads them.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>A fresh engine and an empty prefs file; the scene is loaded when named.</summary>
    public static void Start(string scene = null, int seed = 1)
    {
        Host.Reset();
        UnityEngine.Random.InitState(seed);
        string prefs = Path.Combine(Path.GetTempPath(), "heist-tests", Guid.NewGuid() + ".txt");
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
        Scenes.Register();
        if (scene == null) return;
        Host.Load(scene);
        Host.Frame();
    }

    /// <summary>The program ends and starts again on the same prefs file, from preload.</summary>
    public static void Restart()
    {
        Application.Quit();
        string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
        Host.Reset();
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
        Scenes.Register();
        Host.Load("preload");
        Keys("wait 40");
    }

    public static void Keys(params string[] commands)
    {
        foreach (string c in commands) Program.Run(c);
    }

    /// <summary>A first boot: preload, the language choice confirmed, the title.</summary>
    public static void ToTitle()
    {
        Start("preload");
        Keys("wait 40", "Return", "wait 5");
    }

    /// <summary>The texts on screen, a line each.</summary>
    public static string Screen()
    {
        return string.Join("\n", Host.Texts().ConvertAll(t => t.text));
    }

    /// <summary>The name of the focused button.</summary>
    public static string Focused()
    {
        ButtonScriptCS button = System.Array.Find(UnityEngine.Object.FindObjectsOfType<ButtonScriptCS>(), b => b.active);
        return button == null ? null : button.name;
    }
}
