// The start: registers how each scene is built, loads the first scene (preload unless named) and
// runs frames at a fixed step, feeding the keys read from standard input, one command a line:
//   KEY        press a key for one frame, then 0.3 s pass as between a player's key presses
//              (Return, UpArrow, Escape, Space, A, Alpha1, ...)
//   hold KEY N hold a key for N frames
//   wait N     run N frames
//   mouse X Y  move the pointer to screen pixel (X, Y), from the bottom left; Mouse0 clicks
//   pad        plug a game pad in
//   show       print the texts on screen
//   quit       stop
// At the end of input the game quits, which saves its PlayerPrefs.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        Host.Load(args.Length > 0 ? args[0] : "preload");
        Host.Frame();
        string line;
        while (!Host.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Run(line.Trim())) break;
        }
        Application.Quit();
        return 0;
    }

    /// <summary>Runs one command; false on quit.</summary>
    public static bool Run(string command)
    {
        string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        switch (words[0])
        {
            case "quit":
                return false;
            case "wait":
                Host.Frames(Count(words, 1));
                return true;
            case "show":
                Console.WriteLine("--- screen (" + Host.activeScene + ") ---");
                foreach (TextMesh text in Host.Texts())
                {
                    // The focused button is drawn highlighted: marked here with "> ".
                    ButtonScriptCS button = text.GetComponent<ButtonScriptCS>();
                    Console.WriteLine((button != null && button.active ? "> " : "") + text.text.Replace("\n", " | "));
                }
                foreach (GUIText text in UnityEngine.Object.FindObjectsOfType<GUIText>())
                    if (text.enabled && text.text != "") Console.WriteLine(text.text);
                Console.WriteLine("---");
                return true;
            case "pad":
                InControl.InputManager.AttachDevice(new InControl.InputDevice("Pad"));
                return true;
            case "mouse":
                Host.SetMouse(new Vector3(Count(words, 1), Count(words, 2), 0));
                Host.Frame();
                return true;
            case "hold":
                if (words.Length > 1 && Key(words[1], out KeyCode held))
                {
                    Host.SetKey(held, true);
                    Host.Frames(Count(words, 2));
                    Host.SetKey(held, false);
                    Host.Frame();
                }
                return true;
        }
        if (Key(words[0], out KeyCode key))
        {
            Host.Press(key);
            Host.Frames(8);
        }
        return true;
    }

    static int Count(string[] words, int index)
    {
        return words.Length > index && int.TryParse(words[index], out int n) ? n : 1;
    }

    static bool Key(string name, out KeyCode key)
    {
        if (Enum.TryParse(name, true, out key)) return true;
        Console.WriteLine("unknown command: " + name);
        return false;
    }
}
