// Stand-in for CorruptedSmileStudio.Spawn (a spawner with pooled units): a Spawner counts its
// live units and InstanceManager.Despawn takes a unit out of the scene.
using UnityEngine;

namespace CorruptedSmileStudio.Spawn
{
    public class Spawner : MonoBehaviour
    {
        public int unitCount;

        public void RemoveUnit()
        {
            if (unitCount > 0) unitCount--;
        }
    }

    public static class InstanceManager
    {
        public static void Despawn(Transform unit) { unit.gameObject.SetActive(false); }
    }
}
