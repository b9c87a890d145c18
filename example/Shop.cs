// The garage and shop scene.
using UnityEngine;

public static partial class Scenes
{
    static void Shop()
    {
        MainCamera(new Vector3(0f, 0f, -10f));
    }
}
