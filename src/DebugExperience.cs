using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Holds an xp value and a debug string; no behaviour.
/// </summary>
public class DebugExperience : MonoBehaviour
{
	private int xp = 10;

	private string debugText = string.Empty;
}
