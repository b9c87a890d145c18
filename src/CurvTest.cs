/*
 * Plots speed over time: each physics step, the active InControl device's right trigger past 0.5
 * grows speed in proportion to itself, otherwise it decays the same way; pallo moves to x equal to
 * elapsed time and y equal to speed.
 */
using System;
using DG.Tweening;
using InControl;
using UnityEngine;
using Random = UnityEngine.Random;

public class CurvTest : MonoBehaviour
{
	public Rigidbody rb;

	public float acceleration = 0.9f;

	public float topSpeedKMH = 180f;

	public float nollastaSataanAika = 3f;

	/// <summary>
	/// Starts at 1 because growth is proportional to speed, so zero would never rise.
	/// </summary>
	private float currentSpeedKMH = 1f;

	private InputDevice inputDevice;

	private Vector3 nextPos = Vector3.zero;

	public GameObject pallo;

	public float timeToReachTopSpeed;

	private float tmpAccel;

	private void Start()
	{
		nollastaSataanAika /= 3.21f;
		// 180 becomes 50, which is the ceiling used by the clamp.
		topSpeedKMH /= 3.6f;
	}

	private void FixedUpdate()
	{
		inputDevice = InputManager.ActiveDevice;
		tmpAccel = inputDevice.RightTrigger;
		if (tmpAccel > 0.5f && currentSpeedKMH < topSpeedKMH)
		{
			currentSpeedKMH += currentSpeedKMH * acceleration * Time.deltaTime;
		}
		else
		{
			currentSpeedKMH -= currentSpeedKMH * acceleration * Time.deltaTime;
		}
		currentSpeedKMH = Mathf.Clamp(currentSpeedKMH, 0f, topSpeedKMH);
		nextPos.y = currentSpeedKMH;
		nextPos.x += Time.deltaTime;
		pallo.transform.position = nextPos;
	}
}
