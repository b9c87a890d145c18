/*
 * Walks the settings scene with arrow keys. It checks that SoundManager's volume steps wrap and
 * persist, that a saved step too large is clamped on load, and that the quality, frame rate, VHS
 * effect and camera rows write their prefs and reach what reads them.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
    static void ToSettings()
    {
        Play.ToTitle();
        // Two rows down from Play is Settings.
        Play.Keys("DownArrow", "DownArrow", "Return", "wait 5");
    }

    [Fact]
    public void VolumeStepsShowInTheirLabelsAndSurviveARestart()
    {
        ToSettings();
        // SFX 4 -> 5; music 3 -> 2; ambient 3 -> 4, kept apart from the SFX step.
        Play.Keys("RightArrow", "DownArrow", "LeftArrow", "DownArrow", "RightArrow");
        Assert.Equal(5, SoundManager.Instance.getSfxVol());
        Assert.Equal(2, SoundManager.Instance.getMusVol());
        Assert.Equal(4, SoundManager.Instance.getAmbVol());
        Assert.Contains("AMBIENT: ►►►►<color=#111111FF>►</color>", Play.Screen());
        Play.Restart();
        Assert.Equal(5, SoundManager.Instance.getSfxVol());
        Assert.Equal(2, SoundManager.Instance.getMusVol());
        Assert.Equal(4, SoundManager.Instance.getAmbVol());
    }

    [Fact]
    public void VolumeWrapsAtBothEndsAndASavedStepPastTheTableIsClamped()
    {
        ToSettings();
        // SFX starts at step 4: two steps right pass 5 and wrap to 0, and one step left from 0
        // wraps back to 5, the top step.
        Play.Keys("RightArrow", "RightArrow");
        Assert.Equal(0, SoundManager.Instance.getSfxVol());
        Play.Keys("LeftArrow");
        Assert.Equal(5, SoundManager.Instance.getSfxVol());
        // A saved music step of 6 lies past the top of the table and loads as 5.
        PlayerPrefs.SetInt("MusicVolStep", 6);
        Play.Restart();
        Assert.Equal(5, SoundManager.Instance.getMusVol());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TogglesAndCameraChangeThePrefsAndWhatReadsThem()
    {
        ToSettings();
        // Quality (4th) back one level, FPS to 30, VHS FX on.
        Play.Keys("DownArrow", "DownArrow", "DownArrow", "LeftArrow", "DownArrow", "RightArrow", "DownArrow", "DownArrow", "Return");
        Assert.Equal(4, PlayerPrefs.GetInt("SetQuality"));
        Assert.Equal(30, Application.targetFrameRate);
        Assert.True(PlayerPrefsX.GetBool("VideoFX"));
        // The wait gives the VHS component frames to read the pref before its enabled flag is
        // checked.
        Play.Keys("wait 2");
        Assert.True(Object.FindObjectOfType<postVHSPro>().enabled);
        Assert.Contains("VHS FX: ON", Play.Screen());
        // Camera distance (18th) one step out; the angle preset sets angle and distance together.
        for (int i = 0; i < 11; i++) Play.Keys("DownArrow");
        // Eleven rows down from VHS FX is camera distance; one step right sets it to 63.
        Play.Keys("RightArrow");
        Assert.Equal(63f, GameManager.Instance.getCameraDist());
        // The next row is the angle preset: one step right picks HIGH, which sets the angle to -19
        // and replaces the 63 just set with 64.
        Play.Keys("DownArrow", "RightArrow");
        Assert.Equal(-19f, GameManager.Instance.getCameraAngle());
        Assert.Equal(64f, GameManager.Instance.getCameraDist());
        Assert.Equal("HIGH", PlayerPrefs.GetString("CameraAngleName"));
    }
}
