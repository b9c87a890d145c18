using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void FlagSurvivesSaveAndReloadOfThePrefsFile()
    {
        Play.Start();
        PlayerPrefsX.SetBool("CompassToggle", true);
        PlayerPrefsX.SetBool("Weather", false);
        Play.Restart("preload");
        Assert.True(PlayerPrefsX.GetBool("CompassToggle"));
        Assert.False(PlayerPrefsX.GetBool("Weather"));
        Assert.False(PlayerPrefsX.GetBool("NeverSet"));
    }
}
