/*
 * Adds up how far the rigidbody moves and, once the total passes 100 units, reports this level's
 * special task to GameManager a single time.
 */
using UnityEngine;

public class HotelBall : MonoBehaviour {

    public Rigidbody rb;
    public float traveledDistance;
    private bool done;
    private int taskID;

    void Start()
    {
        done = false;
        traveledDistance = 0;
    }

    void Update()
    {
        if (!rb || rb.IsSleeping())
        {
            return;
        }

        // Distance grows by speed times frame time, and a sleeping body adds nothing.
        traveledDistance += rb.velocity.magnitude * Time.deltaTime;

        if (traveledDistance > 100f && !done)
        {
            done = true;
            GameManager.Instance.SpecialTaskDone(MySceneLoader.loadedLevelName(), taskID);
        }
    }

}
