// The scenes of the start, built in code with the game's own components and the field values
// the scenes would hold. What a component does is the game's; only the layout is the example's.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Host.Scene("preload", Preload);
        Host.Scene("level", Level);
    }

    /// <summary>The first scene: first-launch settings.</summary>
    static void Preload()
    {
        new GameObject("FirstBootSettings").AddComponent<FirstBootSettings>();
    }

    /// <summary>One level layout, used for every map name.</summary>
    public static void Level()
    {
        var ground = new GameObject("Ground") { layer = 15 };
        ground.AddComponent<BoxCollider>().size = new Vector3(400f, 1f, 400f);
        ground.transform.position = new Vector3(0f, -0.5f, 0f);

        var platform = new GameObject("Platform");
        platform.transform.position = new Vector3(10f, 2f, 0f);
        platform.AddComponent<BoxCollider>().size = new Vector3(4f, 0.5f, 4f);
        PlatformMoverV3 mover = platform.AddComponent<PlatformMoverV3>();
        mover.ySiirtyma = 4f;
    }
}
