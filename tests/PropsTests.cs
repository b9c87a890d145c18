using UnityEngine;
using Xunit;

public class PropsTests
{
    [Fact]
    public void PlatformMovesOnItsNonzeroAxisOnly()
    {
        Play.Start("level");
        Transform platform = GameObject.Find("Platform").transform;
        // The scene places it at (10, 2, 0) with a distance of 4 on y at speed 0.1: it starts at
        // the far end, is back at its start at 5 s and at the far end again at 10 s.
        Assert.Equal(6f, platform.localPosition.y, 1);
        Play.Keys("wait 149");
        Assert.Equal(2f, platform.localPosition.y, 1);
        Assert.Equal(new Vector3(10f, 2f, 0f), platform.localPosition);
        Play.Keys("wait 150");
        Assert.Equal(6f, platform.localPosition.y, 1);
        Assert.Equal(10f, platform.localPosition.x);
        Assert.Equal(0f, platform.localPosition.z);
    }
}
