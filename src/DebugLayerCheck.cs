/*
 * Every frame scans all active GameObjects and appends to lista those with tag tagi when
 * checkTagOnly is set, or else those on a layerMask layer. Objects already listed are skipped and
 * none are removed, so the list gathers every match seen so far.
 */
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
		GameObject[] allObjects = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach (GameObject go in allObjects)
		{
			if (go.CompareTag(tagi) && !lista.Contains(go))
			{
				lista.Add(go);
			}
		}
	}

	private void LayerCheck()
	{
		GameObject[] allObjects = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach (GameObject go in allObjects)
		{
			// An object on layer 5 gives 1 << 5, which is 32, and is listed only when that bit is
			// set in layerMask.
			if (((1 << go.layer) & (int)layerMask) != 0 && !lista.Contains(go))
			{
				lista.Add(go);
			}
		}
	}
}
