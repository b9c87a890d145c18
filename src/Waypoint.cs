using UnityEngine;

/// <summary>
/// A point of a car path (PathController2, CivilianPathCreator), linked to the next one. A car
/// that reaches the point it heads for drives on to nextTarget; where the path ends (teleport)
/// the car is first put at nextTarget.
/// </summary>
public class Waypoint : MonoBehaviour {

	public Transform nextTarget;
	public bool teleport;
	int pathID;

	public int getID() {
		return pathID;
	}

	public void SetNextTarget(int id, GameObject next, bool teleportToNext) {
		pathID = id;
		nextTarget = next.transform;
		teleport = teleportToNext;
	}

	void OnTriggerStay(Collider other) {
		NPC npc = other.transform.root.GetComponent<NPC>();
		if (npc == null || npc.target != transform) {
			return;
		}
		if (teleport) {
			npc.TeleportTarget(nextTarget);
		}
		npc.ChangeTarget(nextTarget);
	}
}
