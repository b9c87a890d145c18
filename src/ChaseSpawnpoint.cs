/*
 * Declares fields only, with no methods. The private defaults are 40 and 120 for minDistance and
 * maxDistance and 0.8 for frequency.
 */
using UnityEngine;

public class ChaseSpawnpoint : MonoBehaviour {

	public float currentDistance;
	bool distanceOK;

	Renderer rendi;
	public CurrentVisibility currVis;

	bool randomize = true;

	public bool ready;

	public bool doDebug;
	public TextMesh debugTM;

	public bool followGoal;

	public float frequency = 0.8f;
	float minDistance = 40f;
	float maxDistance = 120f;

	public bool checkVisibility = true;
	public bool checkDistance = true;
	public bool followPlayer = true;
}
