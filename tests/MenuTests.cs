using Xunit;

public class MenuTests
{
    [Fact]
    public void ArrowsMoveFocusAndReturnGoesToTheButtonsScene()
    {
        Play.ToTitle();
        Assert.Equal("Play", Play.Focused());
        Play.Keys("DownArrow", "DownArrow");
        Assert.Equal("Settings", Play.Focused());
        Play.Keys("UpArrow");
        Assert.Equal("Garage", Play.Focused());
        Play.Keys("DownArrow", "Return", "wait 5");
        Assert.Equal("settings", UnityEngine.Host.activeScene);
        // The new scene's buttons are registered: moving on clears the focus of the one before.
        Play.Keys("DownArrow");
        Assert.Equal("Music", Play.Focused());
        Assert.Single(System.Array.FindAll(UnityEngine.Object.FindObjectsOfType<ButtonScriptCS>(), b => b.active));
    }
}
