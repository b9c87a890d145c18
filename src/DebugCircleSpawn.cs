/*
 * Every 0.3 s picks a point 5 units from this object in a random horizontal direction at height 2,
 * snaps it to the NavMesh within 2 units, and drops a sphere with a Rigidbody 2 units above the
 * hit.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

public class DebugCircleSpawn : MonoBehaviour
{
	private Vector2 randomPos = Vector2.zero;

	private Vector3 checkedPos = Vector3.zero;

	private Vector3 spawnPos = Vector3.zero;

	private float yOffset = 2f;

	private float dist = 5f;

	private float maxHitDistance = 2f;

	private void Start()
	{
		InvokeRepeating("Spawn", 0.3f, 0.3f);
	}

	private void Spawn()
	{
		spawnPos = transform.position;
		randomPos = Random.insideUnitCircle.normalized * dist;
		spawnPos.x += randomPos.x;
		spawnPos.y = 2f;
		spawnPos.z += randomPos.y;
		if (CheckNavmesh(spawnPos, out checkedPos))
		{
			GameObject sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			sphere.transform.position = checkedPos;
			sphere.AddComponent<Rigidbody>();
		}
	}

	private bool CheckNavmesh(Vector3 pos, out Vector3 result)
	{
		// Area mask -1 accepts every area; on a miss the result is zero and no sphere is made.
		NavMesh.SamplePosition(pos, out var hit, maxHitDistance, -1);
		if (hit.hit)
		{
			result = hit.position;
			result.y += yOffset;
			return true;
		}
		result = Vector3.zero;
		return false;
	}
}
