/*
 * Turns this object toward target each LateUpdate, after the frame's movement, using the direction
 * to cameraToLookAt as its up vector; nothing happens while no camera is set.
 */
using UnityEngine;

public class AxisLookAtCamera : MonoBehaviour {
	public Transform target;

	public Camera cameraToLookAt;
	public Vector3 worldUp;

	private void SetCamera(Camera kamera) {
		this.cameraToLookAt = kamera;
	}

	private void LateUpdate() {
		if (!cameraToLookAt) { return; }
		worldUp = cameraToLookAt.transform.position - transform.position;
		transform.LookAt(target, worldUp);
	}
}
