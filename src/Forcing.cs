/*
 * Gives the rigidbody one impulse of force and torque at start, optionally randomised. If
 * controlCollider is set, the collider stays off until the upward speed drops.
 */
using UnityEngine;
using System;


public class Forcing : MonoBehaviour {
	public Rigidbody rb;
	public Vector3 dir = Vector3.up;
	public Vector3 torqueDir = Vector3.forward;
	public int force = 1;
	public int torque = 1;
	public bool randomize;
	
	public bool controlCollider;
	public Collider colli;

	void Start () 
	{
		if(controlCollider)
		{
			colli.enabled = false;
		}
		// Lowers the centre of mass half a unit below the origin.
		rb.centerOfMass = -Vector3.up*0.5f;
		if(randomize)
		{
			// Keeps dir.y and randomises x and z within plus or minus their values; for example,
			// dir (1, 5, 1) becomes (x in -1..1, 5, z in -1..1).
			Vector3 floatingDir = new Vector3(UnityEngine.Random.Range(-dir.x,dir.x),dir.y,UnityEngine.Random.Range(-dir.z,dir.z));
			dir = floatingDir;
			Vector3 floatingTorqueDir = new Vector3(UnityEngine.Random.Range(-torqueDir.x,torqueDir.x),UnityEngine.Random.Range(-torqueDir.y,torqueDir.y),UnityEngine.Random.Range(-torqueDir.z,torqueDir.z));
			torqueDir = floatingTorqueDir;
		}
		rb.AddForce (dir * force, ForceMode.Impulse);
		rb.AddTorque (torqueDir * torque, ForceMode.Impulse);
	}

	void Update()
	{
		if(!controlCollider || rb == null)
		{
			return;
		}
		// The collider comes back near the top of the arc or while falling, and this happens only
		// once.
		if(rb.velocity.y<0.1f)
		{
			colli.enabled = true;
			controlCollider = false;
		}
	}
}
