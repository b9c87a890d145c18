// The level: one layout used for every map name.
using UnityEngine;

public static partial class Scenes
{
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
