/*
 * Draws an IMGUI button that loads the destination scene through MySceneLoader; with rightSide
 * set, x is recomputed on every GUI pass so the button's right edge meets the screen edge.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class DebugGoTo : MonoBehaviour
{
	public bool rightSide;

	public string destination = "title";

	public string buttonName = "CLICK";

	public int buttonWidth = 150;

	public int buttonHeight = 100;

	public int x = 10;

	public int y = 10;

	private void OnGUI()
	{
		if (rightSide)
		{
			x = Screen.width - buttonWidth;
		}
		if (GUI.Button(new Rect(x, y, buttonWidth, buttonHeight), buttonName))
		{
			MySceneLoader.LoadLevel(destination);
		}
	}
}
