/*
 * Clones drawable at its own position and rotation at once and then every frequency seconds until
 * maxCopies clones exist; later calls do nothing, and a maxCopies of zero or less makes none.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class DebugDrawMe : MonoBehaviour
{
	public GameObject drawable;

	public float frequency = 0.5f;

	public int maxCopies = 10;

	private void Start()
	{
		InvokeRepeating("MakeCopy", 0f, frequency);
	}

	private void MakeCopy()
	{
		if (maxCopies > 0)
		{
			UnityEngine.Object.Instantiate(drawable, drawable.transform.position, drawable.transform.rotation);
			maxCopies--;
		}
	}
}
