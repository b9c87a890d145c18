using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Holds a scene name, trophyRoom by default; no behaviour.
/// </summary>
public class DebugLoadInEditor : MonoBehaviour
{
	public string levelname = "trophyRoom";
}
