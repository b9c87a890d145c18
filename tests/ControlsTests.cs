/*
 * Covers the controls screen, reached from the title by three DownArrows and Return, and pad input
 * in the menus. A saved binding shows in the controls list, and leaving through settings brings
 * back the default after the next restart. Pads drive the language and title menus even when
 * several are attached.
 */
using UnityEngine;
using Xunit;

public class ControlsTests
{
    [Fact]
    public void BindingNamesShowAndAChangedBindingIsLoadedUntilReset()
    {
        Play.ToTitle();
        // A binding saved by an earlier run is loaded at boot.
        PlayerPrefs.SetString("Bindings", "Turbo=Key:T");
        Play.Restart();
        Play.Keys("DownArrow", "DownArrow", "DownArrow", "Return", "wait 5");
        Assert.Equal("controls", Host.activeScene);
        Assert.Contains("TURBO: T", Play.Screen());
        Assert.Contains("HANDBRAKE: SPACE", Play.Screen());
        Assert.Contains("RTRIGGER", Play.Screen());
        // Return on the controls screen goes to settings. After the next restart the turbo reads
        // LEFT SHIFT again, so the saved T binding no longer applies.
        Play.Keys("Return", "wait 5");
        Assert.Equal("settings", Host.activeScene);
        Play.Restart();
        Play.Keys("DownArrow", "DownArrow", "DownArrow", "Return", "wait 5");
        Assert.Contains("TURBO: LEFT SHIFT", Play.Screen());
    }
}

public class PadTests
{
    [Fact]
    public void AStickHeldLeftRepeatsTheLanguageBrowse()
    {
        Play.Start("preload");
        // The pad is attached before the 40-frame wait, so it is already there when the language
        // screen opens.
        var pad = new InControl.InputDevice("XBox Controller");
        InControl.InputManager.AttachDevice(pad);
        Play.Keys("wait 40");
        Assert.Equal("language", Host.activeScene);
        // The first push browses at once, then once every 0.3 s while held: English -> Finnish ->
        // Portuguese -> Italian in 25 frames.
        pad.SetControl(InControl.InputControlType.LeftStickLeft, 1f);
        Play.Keys("wait 25");
        Assert.Equal((int)LanguageButton.Kieli.italy, PlayerPrefs.GetInt("Language"));
    }

    [Fact]
    public void WithFivePadsPluggedInTheFirstStillMovesTheMenu()
    {
        Play.ToTitle();
        // Five pads are attached, but only the first one's DPadDown is pressed, for one frame;
        // focus on Garage shows that a single press moved the menu by one step.
        var pads = new InControl.InputDevice[5];
        for (int i = 0; i < pads.Length; i++)
        {
            pads[i] = new InControl.InputDevice("Pad " + i);
            InControl.InputManager.AttachDevice(pads[i]);
        }
        Play.Keys("wait 2");
        pads[0].SetControl(InControl.InputControlType.DPadDown, 1f);
        Play.Keys("wait 1");
        pads[0].SetControl(InControl.InputControlType.DPadDown, 0f);
        Play.Keys("wait 2");
        Assert.Equal("Garage", Play.Focused());
        Assert.Empty(Host.errors);
    }
}
