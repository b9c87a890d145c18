// The level: one layout used for every map name. Each job's part of it is built by its own
// file through the hooks below.
using UnityEngine;

public static partial class Scenes
{
    public static readonly string[] Maps = { "desert", "winter", "peaks", "dtroit", "vegas" };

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

        LevelShop();
        LevelHeist();
        LevelPolice();
        LevelTraffic();
        LevelProgression();
    }

    static partial void LevelShop();
    static partial void LevelHeist();
    static partial void LevelPolice();
    static partial void LevelTraffic();
    static partial void LevelProgression();
}
