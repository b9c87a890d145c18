/*
 * Serializable pair of wheel colliders, flagged for whether the axle steers and whether it is
 * driven.
 */
using UnityEngine;

[System.Serializable]
public class AxleInfo
{
    public WheelCollider leftWheel;
    public WheelCollider rightWheel;
    public bool steering;
    public bool motorized;
}
