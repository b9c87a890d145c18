/*
 * Stretches its own transform on x like a progress bar that eases from previousXp/maxXP toward
 * currentXP/maxXP, logging the percentages every frame. With the defaults the bar starts at
 * 341/500 = 0.682 and heads for 454/500 = 0.908.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class DebugBarAnim : MonoBehaviour
{
	public enum ProgressBar
	{
		xp,
		xpAnim
	}

	public ProgressBar progressBarType;

	private Transform me;

	public float xpPercent = 0.4f;

	public float xpAnimPercent = 0.4f;

	public TextMesh myText;

	public Renderer rendi;

	private bool critical;

	public float previousXp = 341f;

	public float currentXP = 454f;

	public float maxXP = 500f;

	private float previousXpPercent = 1f;

	private float currentXPPercent = 1f;

	private Color origColor;

	public Color armorColor = new Color(0.24f, 0.7f, 0.74f, 1f);

	private void Start()
	{
		previousXpPercent = previousXp / maxXP;
		currentXPPercent = currentXP / maxXP;
		xpAnimPercent = previousXpPercent;
		Debug.Log("previousXpPercent " + previousXpPercent);
		Debug.Log("currentXPPercent " + currentXPPercent);
		me = GetComponent<Transform>();
		me.localScale = Vector3.one;
		if (rendi != null)
		{
			origColor = rendi.material.color;
		}
	}

	private void Update()
	{
		if (!(me == null))
		{
			// The factor is about 0.015 per frame at 60 fps, so each frame closes roughly 1.5% of
			// the remaining gap and the bar approaches the target without quite reaching it.
			xpAnimPercent = Mathf.Lerp(xpAnimPercent, currentXPPercent, Time.deltaTime * 0.9f);
			// Gives scale (xpAnimPercent, 2, 1).
			me.localScale = 2f * Vector3.up + Vector3.forward + Vector3.right * xpAnimPercent;
			Debug.Log("xpAnimPercent " + xpAnimPercent);
			Debug.Log("previousXpPercent " + previousXpPercent);
			Debug.Log("currentXPPercent " + currentXPPercent);
		}
	}
}
