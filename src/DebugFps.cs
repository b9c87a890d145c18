/*
 * Every half second writes the average frame rate over that window to the GUIText, formatted with
 * one decimal, such as "59.8FPS", then resets the sums.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class DebugFps : MonoBehaviour
{
	private float updateInterval = 0.5f;

	private float accum;

	private float frames;

	private float timeleft;

	public GUIText myText;

	private int leveys = 50;

	private int korkeus = 60;

	private void Start()
	{
		timeleft = updateInterval;
		if (myText == null)
		{
			myText = GetComponent<GUIText>();
		}
	}

	private void Update()
	{
		timeleft -= Time.deltaTime;
		// Dividing by the scaled deltaTime and multiplying by timeScale cancels the scaling, so
		// the rate reflects real frames per second.
		accum += Time.timeScale / Time.deltaTime;
		frames += 1f;
		if (timeleft <= 0f)
		{
			if (myText)
			{
				myText.text = string.Empty + (accum / frames).ToString("f1") + "FPS";
			}
			timeleft = updateInterval;
			accum = 0f;
			frames = 0f;
		}
	}
}
