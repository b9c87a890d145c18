/*
 * Ramps a speed up while the active InControl device's right trigger rises and down toward
 * -maxSpeed while it falls, moving the object along its local up axis. Update spots changes in the
 * trigger value, and FixedUpdate applies the ramp and the movement.
 */
using UnityEngine;
using InControl;

public class LerpOnSpacebarScript : MonoBehaviour
{
    InputDevice inputDevice;
    public bool isLerping;
    public float duration=1f;
    private float timeStartedLerping;
    private float timeEndedLerping;
    public float accel;

    public float prevAccel;

    public float minSpeed;
    public float currSpeed;
    public float maxSpeed = 10f;
    public float startSpeed;

    private void StartLerping()
    {
        isLerping = true;
        timeStartedLerping = Time.time;
        startSpeed = currSpeed;
    }
    private void EndLerping()
    {
        isLerping = false;
        timeEndedLerping = Time.time;
        startSpeed = currSpeed;
    }

    void Update()
    {
        inputDevice = InputManager.ActiveDevice;
        accel =  inputDevice.RightTrigger;
        // Any increase restarts the ramp from the current speed, so a trigger being pressed in
        // restarts it every frame it changes.
        if (accel > prevAccel) { 
        StartLerping();
        }
        if (prevAccel > accel) { 
        EndLerping();
        }
        prevAccel = accel;
    }


    void FixedUpdate()
    {
        if (isLerping)
        {
            //We want percentage = 0.0 when Time.time = timeStartedLerping
            //and percentage = 1.0 when Time.time = timeStartedLerping + timeTakenDuringLerp
            //In other words, we want to know what percentage of "timeTakenDuringLerp" the value
            //"Time.time - timeStartedLerping" is.
            float timeSinceStarted = Time.time - timeStartedLerping;
            // percentageComplete passes 1 after duration, and Mathf.Lerp clamps it, so the speed
            // then stays at its target.
            float percentageComplete = timeSinceStarted / duration;
            currSpeed = Mathf.Lerp(startSpeed,  maxSpeed, percentageComplete);

        }
        else { 
                float timeSinceStarted = Time.time - timeEndedLerping;
        float percentageComplete = timeSinceStarted / duration;
        // With startSpeed 4, maxSpeed 10 and duration 1, speed is −3 after 0.5 s; before any
        // trigger input, timeEndedLerping is 0, so speed drifts toward −maxSpeed.
        currSpeed = Mathf.Lerp(startSpeed, -maxSpeed, percentageComplete);



        }
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
        transform.Translate(Vector3.up * Time.deltaTime * currSpeed);





    }
}
