/*
 * A trigger on a border that pushes the player back. On entry it records the player's root object,
 * Rigidbody and position, sends it Unground and attaches a dust transform to it. While the player
 * stays inside, the push builds up and steers velocity back toward the entry point. On exit the
 * push weakens again and the dust returns to the border.
 */
using UnityEngine;

/// <summary>
/// Bounces objects away from a border.
/// </summary>
public class BorderObstacle : MonoBehaviour {
	public GameObject player;
	public Rigidbody playerRb;
	public Vector3 enterPoint;
	public float playerSpentTimeInTrigger;

	public float force = 2.0f;
	public float repel = 50.0f;
	private float initForce = 2.0f;

	public float rotForce = 0.4f;

	public Transform snowdust;

	private Vector3 exitDirection;

	private void Start() {
		// The configured force becomes the peak; the push starts at 10%, e.g. 2 gives 0.2.
		initForce = force;
		force = (initForce * 0.1f);
	}

	private void OnTriggerEnter(Collider other) {
		playerSpentTimeInTrigger = 0f;
		if (other.transform.root.gameObject.tag == "Player") {
			player = other.transform.root.gameObject;
			playerRb = player.GetComponent<Rigidbody>();
			enterPoint = other.transform.root.transform.position;
			player.SendMessage("Unground");
			// dust
			snowdust.parent = null;
			snowdust.localScale = Vector3.one;
			snowdust.parent = player.transform;
			snowdust.localPosition = Vector3.zero;
		}
	}

	private void OnTriggerStay(Collider other) {
		if (player != null && other.transform.root.gameObject == player) {
			// Each frame inside, force eases toward its peak, so the push grows the longer the
			// player stays.
			force = Mathf.Lerp(force, initForce, Time.deltaTime * initForce);
			playerSpentTimeInTrigger += Time.deltaTime;
			// Within 1 unit of the entry point no push is applied, which also avoids normalizing a
			// near-zero vector.
			if ((enterPoint - player.transform.position).magnitude < 1.0f) {
				return;
			}

			// Points from the player back to where it entered, with length repel (50).
			exitDirection = (enterPoint - player.transform.position).normalized * repel;

			playerRb.velocity = Vector3.Lerp(playerRb.velocity, exitDirection, Time.deltaTime * force);
			// Angular velocity is eased toward the same vector at rotForce, which makes the player
			// tumble while it is pushed out.
			playerRb.angularVelocity = Vector3.Lerp(playerRb.angularVelocity, exitDirection, Time.deltaTime * rotForce);
		}
	}

	private void OnTriggerExit(Collider other) {
		if (other.transform.root.gameObject.tag == "Player") {
			// Drops back to 10% so the next entry starts gently.
			force = (initForce * 0.1f);
			// dust
			snowdust.parent = null;
			snowdust.localScale = Vector3.one;
			snowdust.parent = transform;
			snowdust.localPosition = Vector3.zero;
		}
	}
}
