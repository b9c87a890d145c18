// Photo mode: photo mode from the pause menu freezes play and hides the HUD; Escape leaves it.
using UnityEngine;
using Xunit;

public class PhotoModeTests
{
    static Camera Cam(string name)
    {
        return GameObject.Find(name).GetComponent<Camera>();
    }

    [Fact]
    public void PhotoModeFreezesPlayAndHidesTheHudAndEscapeRestoresBoth()
    {
        Transform car = DrivingTests.ToLevel();
        // Escape pauses; three rows down is photo mode, entered with Return.
        Play.Keys("Escape", "DownArrow", "DownArrow", "DownArrow", "Return", "wait 5");
        Assert.True(GameManager.Instance.takingPhoto());
        Vector3 frozen = car.position;
        Play.Keys("wait 30");
        // With time scale at 0 the car keeps its frozen position through 30 frames, and neither
        // the HUD's HP nor the pause title is drawn.
        Assert.Equal(frozen, car.position);
        Assert.Equal(0f, Time.timeScale);
        Assert.DoesNotContain("HP: 3", Play.Screen());
        Assert.DoesNotContain("PAUSED", Play.Screen());
        // Both cameras are off in photo mode and both are back on after Escape.
        Assert.False(Cam("Main Camera").enabled || Cam("GUI_Camera").enabled);
        Play.Keys("Escape", "wait 5");
        Assert.False(GameManager.Instance.isPaused);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("HP: 3", Play.Screen());
        Assert.True(Cam("Main Camera").enabled && Cam("GUI_Camera").enabled);
        Play.Keys("wait 30");
        // Play has resumed: 30 frames later the car is over a metre further along z than where it
        // froze.
        Assert.True(car.position.z > frozen.z + 1f);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void BackspaceTogglesTheHudAndPhotoModeHidesItEitherWay()
    {
        DrivingTests.ToLevel();
        Play.Keys("Backspace");
        Assert.DoesNotContain("HP: 3", Play.Screen());
        // Escape pauses; leaving a photo mode that was not entered leaves the pause as it is.
        Play.Keys("Escape", "wait 5");
        Assert.True(GameManager.Instance.isPaused);
        // Backspace inside photo mode turns the HUD back on, yet HP stays hidden until photo mode
        // is left.
        Play.Keys("DownArrow", "DownArrow", "DownArrow", "Return", "Backspace");
        Assert.DoesNotContain("HP: 3", Play.Screen());
        Play.Keys("Escape", "wait 5");
        Assert.False(GameManager.Instance.takingPhoto());
        Assert.Contains("HP: 3", Play.Screen());
    }
}
