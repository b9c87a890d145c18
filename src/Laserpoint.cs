/*
 * Draws a line from this transform along its forward axis to the first hit within distance on mask
 * layers, or to the full distance, while the alertMode condition holds, and hides it otherwise.
 * The condition is rechecked every frame against the GameManager's raiders or chase status, or is
 * always true.
 */
using UnityEngine;

public class Laserpoint : MonoBehaviour
{
	public enum AlertMode { always, raiders, cops }
	public AlertMode alertMode;
	public LineRenderer lineRenderer;
	public LayerMask mask = ~0;
	public int distance = 99;

	void Start()
	{
		HideLaser();
	}

	void Update()
	{
		if (isAlerted())
		{
			DrawLaser(transform.forward);
		}
		else
		{
			HideLaser();
		}
	}

	/// <summary>
	/// Any value outside the three named modes falls to default and reads as not alerted.
	/// </summary>
	bool isAlerted()
	{
		bool result = false;
		switch (alertMode)
		{
			case AlertMode.always:
				result = true;
				break;

			case AlertMode.raiders:
				result = GameManager.Instance.getRaidersStatus();
				break;

			case AlertMode.cops:
				result = GameManager.Instance.getChaseStatus();
				break;

			default:
				result = false;
				break;
		}
		return result;
	}

	void DrawLaser(Vector3 dir)
	{
		if (!lineRenderer) return;
		Vector3 raycastHitPosition;
		Vector3 dif;
		RaycastHit hit;
		if (Physics.Raycast(transform.position, dir, out hit, distance, mask))
		{
			raycastHitPosition = hit.point;
			dif = raycastHitPosition - transform.position;
			Debug.DrawRay(transform.position, dif, Color.cyan);
		}
		else
		{
			// On a miss the end point is distance units along dir; for example, facing +z from the
			// origin with distance 99, it ends at (0,0,99).
			raycastHitPosition = transform.position + (dir * distance);
			dif = raycastHitPosition - transform.position;
			Debug.DrawRay(transform.position, dif, Color.blue);
		}
		lineRenderer.SetPosition(0, transform.position);
		lineRenderer.SetPosition(1, raycastHitPosition);

		lineRenderer.enabled = true;
	}

	void HideLaser()
	{
		// Returns early when the line is already hidden, so the per-frame call only works on the
		// frame the laser switches off.
		if (!lineRenderer || !lineRenderer.enabled) return;
		lineRenderer.enabled = false;
		lineRenderer.SetPosition(0, transform.position);
		lineRenderer.SetPosition(1, transform.position);
	}
}
