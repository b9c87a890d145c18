/*
 * Puts its unit at a random point with x and y from 0 to 10 and schedules its removal through
 * SpawnAI.
 */
using UnityEngine;

[RequireComponent(typeof(SpawnAI))]
public class RandomMover : MonoBehaviour {
    private float killTime;
    SpawnAI ai;

    // Use this for initialization
    void Start () 
    {
        ai = gameObject.GetComponent<SpawnAI>();
        Set();
    }

    private void KillUnit()
    {
        ai.Remove();
    }

    private void Set()
    {
        Vector3 targetPos = new Vector3(Random.Range(0.0f, 10.0f), Random.Range(0.0f, 10.0f), 0.0f);
        transform.position = targetPos;
        // Chosen once, between 1 and 10 seconds, and then reused every time Set runs again.
        if (killTime == 0.0f)
            killTime = Random.Range(1.0f, 10.0f);
        Invoke("KillUnit", killTime);
    }


    /// <summary>
    /// Runs Set again, giving the unit a new position and a new timer.
    /// </summary>
    void OnSpawned()
    {
        Set();
    }
}
