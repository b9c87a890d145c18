using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A robber of the crew, on foot. With a master the robber runs after it; fleeing, the robber runs
/// away from the given car and is gone after fleeTime seconds.
/// </summary>
public class Robber : MonoBehaviour {

	public NavMeshAgent agent;
	public float fleeDistance = 40f;
	public float fleeTime = 6f;
	private Transform master;

	public void SetMaster(Transform newMaster) {
		master = newMaster;
	}

	void Update() {
		if (master) {
			agent.SetDestination(master.position);
		}
	}

	public void Flee(Transform from) {
		Vector3 away = transform.position - from.position;
		away.y = 0f;
		agent.SetDestination(transform.position + away.normalized * fleeDistance);
		Destroy(gameObject, fleeTime);
	}
}
