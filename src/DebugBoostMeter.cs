/*
 * Each frame sets its x scale to GameManager's boost percent and keeps y and z at 0.1, so 0.5
 * gives (0.5, 0.1, 0.1).
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class DebugBoostMeter : MonoBehaviour
{
	private float boostSkaala;

	private Vector3 oletus = new Vector3(0f, 0.1f, 0.1f);

	private void Update()
	{
		boostSkaala = GameManager.Instance.getBoostPercent();
		transform.localScale = oletus + Vector3.right * boostSkaala;
	}
}
