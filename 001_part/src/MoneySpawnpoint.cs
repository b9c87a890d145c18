using UnityEngine;

/// <summary>
/// A robbery spot of the level (tagged ScoreSpawnpoint). Only what the compass (CompassTarget) and
/// Highlight read is here: a spot is in use, a target to rob, while its script is active.
/// </summary>
public class MoneySpawnpoint : MonoBehaviour {

	public bool inUse() {
		return isActiveAndEnabled;
	}
}
