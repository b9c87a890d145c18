using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class DebugLayerCheck : MonoBehaviour
{
	public bool checkTagOnly;

	public string tagi = "Untagged";

	public List<GameObject> lista = new List<GameObject>();

	public LayerMask layerMask = -1;

	private void Start()
	{
	}

	/// <summary>
	/// Rescans the scene every frame. The list only grows, so destroyed objects remain as null
	/// entries.
	/// </summary>
	private void Update()
	{
		if (checkTagOnly)
		{
			TagCheck();
		}
		else
		{
			LayerCheck();
		}
	}

	private void TagCheck()
	{
		// FindObjectsOfType returns only active objects, so inactive ones are never added.
		GameObject[] array = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach (GameObject gameObject in array)
		{
			if (gameObject.CompareTag(tagi) && !lista.Contains(gameObject))
			{
				lista.Add(gameObject);
			}
		}
	}

	private void LayerCheck()
	{
		GameObject[] array = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach (GameObject gameObject in array)
		{
			// Example: layer 8 is bit 1<<8 = 256. The default mask of -1 matches every layer.
			if (((1 << gameObject.layer) & (int)layerMask) != 0 && !lista.Contains(gameObject))
			{
				lista.Add(gameObject);
			}
		}
	}
}
