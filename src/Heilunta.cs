/*
 * Tilts the object by a random 20-degree kick when Aktivoi is called, then eases it back each
 * frame toward the rotation stored at Start. Once the given duration has passed, it snaps to that
 * rotation and goes idle.
 */
using UnityEngine;

public class Heilunta : MonoBehaviour {

    private float timer;
    private bool active;
    private Quaternion startRot;

    private int angle = 20;
    private float speed = 4f;

    void Start()
    {
        startRot = transform.rotation;
    }
	
	void Update () {

        if (!active)
        {
            return;
        }

        if (Time.time > timer)
        {
            Reset();
        }

        // Lerping by deltaTime times speed closes part of the remaining gap each frame, so the
        // return slows as it nears the start rotation.
        transform.rotation = Quaternion.Lerp(transform.rotation, startRot, Time.deltaTime * speed);
    }

    public void Aktivoi(float duration)
    {
        int first = 1;
        int second = -1;

        if (Random.value < 0.5f)
        {
            first = -1;
        }
        if (Random.value < 0.5f)
        {
            second = 1;
        }

        // The sign of second sets the roll direction, and first flips the pitch relative to it,
        // giving four possible tilt combinations.
        transform.Rotate(second * Vector3.forward * angle);
        transform.Rotate(second * Vector3.right * angle * first);
        active = true;
        timer = Time.time + duration;
    }

    private void Reset()
    {
        transform.rotation = startRot;
        active = false;
    }
}
