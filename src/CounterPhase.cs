/*
 * Keeps the hidden objects inactive from Start until NaviManager reports the counter animation
 * finished, then shows them once. The frame GameManager's extra life turns used, this rearms and
 * shows them again after that animation.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class CounterPhase : MonoBehaviour
{
	public GameObject[] hidden;

	private bool allDone;

	private bool extraLifeWasUsed;

	private void Start()
	{
		allDone = false;
		Visibility(status: false);
	}

	private void Update()
	{
		if (GameManager.Instance.isExtraLifeUsed() && !extraLifeWasUsed)
		{
			allDone = false;
		}
		extraLifeWasUsed = GameManager.Instance.isExtraLifeUsed();
		if (!allDone && !NaviManager.Instance.getCounterAnimationStatus())
		{
			Visibility(status: true);
			allDone = true;
		}
	}

	private void Visibility(bool status)
	{
		for (int i = 0; i < hidden.Length; i++)
		{
			hidden[i].SetActive(status);
		}
	}
}
