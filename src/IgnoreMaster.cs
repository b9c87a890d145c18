/*
 * Stores a master transform and passes it to the single Laser and to every Laser in the array, so
 * all of them share the same master.
 */
using UnityEngine;

public class IgnoreMaster : MonoBehaviour {

    public Laser laserScript;
    public Laser[] laserScripts;
    private Transform myMaster;

    public void SetMaster(Transform newMaster)
    {
        myMaster = newMaster;

        if (laserScript != null)
        {
            laserScript.SetMaster(newMaster);
        }

        // A null or empty array is skipped; only the array itself is checked, not each entry.
        if (laserScripts != null && laserScripts.Length > 0)
        {
            foreach (Laser las in laserScripts)
            {
                las.SetMaster(newMaster);
            }
        }
    }
}
