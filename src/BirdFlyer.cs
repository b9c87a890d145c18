/*
 * A bird that idles until a collider on a layer in mask enters its trigger. It then plays the fly
 * animation and, every frame, BirdBrain picks a random target at random intervals. The bird moves
 * forward and turns toward that target, and it is deactivated once it climbs above its ceiling.
 */
using UnityEngine;

public class BirdFlyer : MonoBehaviour {
	private Vector3 targetPosition;

	private string idleAnim = "bird_idle";
	private string flyAnim = "bird_fly";

	private bool fly = false;

	public LayerMask mask = ~0;

	private float MaxWaitTime = 1.0f;
	private float RandomPositionXRange = 15.0f;
	private float RandomPositionYRange = 3.0f;
	private float RandomPositionZRange = 15.0f;
	private float RotSpeed = 1.0f;
	private float MoveSpeed = 4.0f;

	private Animation anim;

	private float nextBrain;

	private float AnimSpeed = 2.8f;

	/// <summary>
	/// Awake adds the starting height rounded up; e.g. a start y of 2.3 gives a ceiling of 73.
	/// </summary>
	private int ceiling = 70;

	private void Awake() {
		fly = false;
		anim = this.GetComponent<Animation>();
		anim.Play(idleAnim);
		anim[flyAnim].speed = AnimSpeed;
		ceiling += (int) Mathf.Ceil(this.transform.position.y);
	}

	private void Update() {
		if (!fly) {
			return;
		}

		BirdBrain();

		// BirdBrain resets the speed to 2 at each new target, then it eases back toward 1.
		if (AnimSpeed > 1.05f) {
			AnimSpeed = Mathf.Lerp(AnimSpeed, 1f, Time.deltaTime * 1.6f);
		}

		anim[flyAnim].speed = AnimSpeed;

		// PingPong over 2 seconds keeps the speed between 4 and 6.
		MoveSpeed = Mathf.PingPong(Time.time, 2.0f) + 4.0f;

		transform.Translate(transform.forward * Time.deltaTime * MoveSpeed, Space.World);

		Quaternion rot = Quaternion.LookRotation(targetPosition - transform.position);

		transform.rotation = Quaternion.Slerp(transform.rotation, rot, RotSpeed * Time.deltaTime);

		// Deactivating ends the flight for good, since nothing here turns it back on.
		if (transform.position.y > ceiling) {
			this.gameObject.SetActive(false);
		}
	}

	private void BirdBrain() {
		if (Time.time > nextBrain) {
			Vector3 randomSpot = Vector3.zero;

			// x and z fall in ±15 around the bird; y is 0 to 9 above it (random × 3 × 3), so
			// targets only lie above.
			randomSpot.x = (Random.value * 2.0f - 1.0f) * RandomPositionXRange;
			randomSpot.y = (Random.value * 3.0f) * RandomPositionYRange;
			randomSpot.z = (Random.value * 2.0f - 1.0f) * RandomPositionZRange;

			targetPosition = transform.position + randomSpot;

			AnimSpeed = 2.0f;
			// The next target comes up to MaxWaitTime (1 second) later.
			nextBrain = Time.time + Random.value * MaxWaitTime;
		}
	}

	private void OnTriggerEnter(Collider other) {
		if (fly) {
			return;
		}
		// Tests the bit for the other object's layer; e.g. layer 8 checks mask bit 256.
		if ((1 << other.gameObject.layer & mask) != 0) {
			MyDebug.Log("bird hit by " + other.gameObject.name);
			anim.Play(flyAnim);
			fly = true;
		}
	}
}
