/*
 * Holds a reference to a Light; no behaviour.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class DebugAjovalo : MonoBehaviour
{
	public Light myLight;
}
