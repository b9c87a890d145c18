/*
 * Aims an attached gun at a target once a chase is on. The target defaults to the object tagged
 * Player. FixedUpdate works out whether the target is within shootDistance, and Update turns that
 * flag into aim values and a direction for the gun. While sleeping is set, FixedUpdate skips the
 * range check until Alert clears it.
 */
using UnityEngine;

public class NPCStatic : MonoBehaviour
{
	public GunControl gunCtrl;
	public bool onShootingRange;
	public bool sleeping;
	public Transform target;
	public float shootDistance = 10f;
	private bool targetOnSight;
	private Vector3 dirToTarget = Vector3.forward;

	private void Start()
	{
		if (!target && GameObject.FindWithTag("Player") != null)
		{
			target = GameObject.FindWithTag("Player").transform;
		}
	}

	private void RaycastTarget()
	{
		RaycastHit hitInfo;
		if (Physics.Raycast(transform.position + dirToTarget * 4f, dirToTarget, out hitInfo, shootDistance) && hitInfo.collider.transform.root == target)
		{
			targetOnSight = true;
		}
	}

	private void Update()
	{
		if (!GameManager.Instance.getChaseStatus())
		{
			return;
		}
		if (onShootingRange)
		{
			// A normalized direction gives the gun a unit vector regardless of distance.
			dirToTarget = (target.position - transform.position).normalized;
		}
		targetOnSight = true;
		if ((bool)gunCtrl && onShootingRange && targetOnSight)
		{
			gunCtrl.aimX = 1f;
			gunCtrl.aimY = 1f;
			gunCtrl.relativePos = dirToTarget;
		}
		else if ((bool)gunCtrl)
		{
			gunCtrl.aimX = 0f;
			gunCtrl.aimY = 0f;
		}
	}

	public void FixedUpdate()
	{
		if (!target)
		{
			// Falls back to the manager's player transform when Start found no tagged player.
			target = GameManager.Instance.getPlayerTransform();
		}
		if (!GameManager.Instance.getChaseStatus() || !target || sleeping)
		{
			return;
		}
		if (GameManager.Instance.isGameOver())
		{
			return;
		}
		Vector3 toTarget = target.position - transform.position;
		float sqrDistance = toTarget.sqrMagnitude;
		// Squared values avoid a square root; with shootDistance 10, a target 8 units away gives
		// 64 ≤ 100, so it is in range.
		onShootingRange = sqrDistance <= Mathf.Pow(shootDistance, 2f);
	}

	public void Alert()
	{
		sleeping = false;
	}
}
