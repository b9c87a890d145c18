/*
 * Holds a GUI skin and two size fields; no behaviour.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class DebugDataPath : MonoBehaviour
{
	public GUISkin customGUI;

	private int myWidth = 600;

	private int myHeight = 20;
}
