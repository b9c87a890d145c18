using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Deactivates its own GameObject when it starts.
/// </summary>
public class DebugEditorOnly : MonoBehaviour
{
	private void Start()
	{
		gameObject.SetActive(value: false);
	}
}
