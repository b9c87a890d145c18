using UnityEngine;

/// <summary>
/// A robbery spot of the level (tagged ScoreSpawnpoint). A spot is in use, a target to rob, while
/// its script is active. The player's car in its trigger, with no crew aboard, robs it: the crew
/// boards (GameManager's Robbery) and the spot's goal is where the getaway ends; the spot is then
/// out of use.
/// </summary>
public class MoneySpawnpoint : MonoBehaviour {

	public int crew = 2;		// the robbers who board
	public GameObject goal;		// where they are taken, with its HeistGoal

	public bool inUse() {
		return isActiveAndEnabled;
	}

	void OnTriggerEnter(Collider other) {
		if (inUse() && !GameManager.Instance.playerCarPopulated && other.transform.root.tag == "Player") {
			enabled = false;
			GameManager.Instance.Robbery(this);
		}
	}
}
