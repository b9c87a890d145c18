using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The car controller of the player's car (read from PC) and the NPC cars (NPC, PathAgent1). Each
/// fixed step it turns accel, brake, tmpSteer, turbo and handbrake into the torque and steer angle
/// of the axles' wheel colliders, and keeps the body's grounding and speed figures for its drivers.
/// </summary>
public class CarControl : MonoBehaviour {

	public List<AxleInfo> axleInfos = new List<AxleInfo>();
	public Rigidbody rb;

	public float maxMotorTorque = 1500f;
	public float maxBrakeTorque = 3000f;
	public float maxSteeringAngle = 30f;
	public float topSpeedKMH = 100f;
	public float turboMultiplier = 2f;	// motor torque and top speed while the turbo is on
	public float turnSpeed = 6f;		// how fast a path driver may turn the grounded car

	// Set by the driver each frame.
	public float accel;
	public float brake;
	public float tmpSteer;
	public bool underAttack;

	// Read by the drivers; NPC also clears grounded while it lifts the car.
	public bool grounded;
	public int groundedWheels;
	public float velMag;
	public Vector3 vel;
	public Vector3 localVelocity;

	bool turbo;
	bool handbrake;
	bool crashed;
	bool obstaclesAhead;
	float ungroundedUntil;

	void Awake() {
		if (!rb) {
			rb = GetComponent<Rigidbody>();
		}
	}

	public void setTurbo(bool status) {
		turbo = status;
	}

	public void setHandbrake(bool status) {
		handbrake = status;
	}

	// NPC's side rays see something: the car goes at half throttle until they clear.
	public void ObstaclesAhead(bool status) {
		obstaclesAhead = status;
	}

	public bool isCrashed() {
		return crashed;
	}

	// PC broadcasts it when the player's car is wrecked, Hitpoints when an NPC car is.
	void CarCrash() {
		crashed = true;
	}

	// Thrown by a nudge, a border or a blast: the wheels do not drive for the given seconds.
	public void Unground() {
		Unground(1);
	}

	public void Unground(int seconds) {
		grounded = false;
		ungroundedUntil = Time.time + seconds;
	}

	// A pooled car starts again (PathAgent1).
	public void Reset() {
		crashed = false;
		turbo = false;
		handbrake = false;
		accel = 0f;
		brake = 0f;
		tmpSteer = 0f;
		rb.velocity = Vector3.zero;
		rb.angularVelocity = Vector3.zero;
	}

	// A car in the air cannot turn.
	public float getCurrentTurnSpeed() {
		return grounded ? turnSpeed : 0f;
	}

	void FixedUpdate() {
		vel = rb.velocity;
		velMag = vel.magnitude;
		localVelocity = transform.InverseTransformDirection(vel);

		groundedWheels = 0;
		foreach (AxleInfo axle in axleInfos) {
			groundedWheels += (axle.leftWheel.isGrounded ? 1 : 0) + (axle.rightWheel.isGrounded ? 1 : 0);
		}
		grounded = groundedWheels > 0 && Time.time >= ungroundedUntil;

		// Brake slows a car that rolls forward and reverses a stopped one.
		float throttle = accel;
		float brakeTorque = 0f;
		if (brake > 0f) {
			if (localVelocity.z > 0.5f) {
				brakeTorque = brake * maxBrakeTorque;
			} else {
				throttle -= brake;
			}
		}
		if (obstaclesAhead) {
			throttle *= 0.5f;
		}
		float power = turbo ? turboMultiplier : 1f;
		if (crashed || !grounded || velMag * 3.6f > topSpeedKMH * power) {
			throttle = 0f;
		}

		foreach (AxleInfo axle in axleInfos) {
			// The handbrake locks the wheels that do not steer.
			bool locked = handbrake && !axle.steering;
			foreach (WheelCollider wheel in new[] { axle.leftWheel, axle.rightWheel }) {
				wheel.steerAngle = axle.steering ? maxSteeringAngle * tmpSteer : 0f;
				wheel.motorTorque = axle.motorized && !locked ? maxMotorTorque * power * throttle : 0f;
				wheel.brakeTorque = locked ? maxBrakeTorque : brakeTorque;
			}
		}
	}
}
