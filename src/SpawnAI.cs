/*
 * Links a pooled unit to the Spawner that owns it and returns the unit to InstanceManager's pool.
 */
using UnityEngine;
using CorruptedSmileStudio.Spawn;

public class SpawnAI : MonoBehaviour {

    private Spawner mOwner;

    public virtual void Remove()
    {
        // A unit with no owner is still despawned.
        if (mOwner != null)
        {
            mOwner.RemoveUnit();
        }
        InstanceManager.Despawn(this.transform);    //Move unit back to pool
    }

    public virtual void SetOwner(Spawner owner)
    {
        mOwner = owner;
    }
}
