/*
 * Charges moneyPenalty through GameManager once, when the object wakes.
 */
using UnityEngine;

public class CivilianDeath : MonoBehaviour {

	public int moneyPenalty = 50;

	void Awake () {
		GameManager.Instance.MoneyLoss(moneyPenalty);
	}
}
