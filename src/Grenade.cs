/*
 * Drives a thrown or homing projectile that explodes after a fuse or on hitting a masked layer,
 * then resets itself for reuse. OnEnable rearms it: it restores the trail particle, picks the
 * fuse, launches with an impulse unless homing, and schedules Explode. setHoming and
 * setHomingAndFollow switch it to steering toward a point or a moving transform, which Update then
 * flies toward at travelSpeed. Explode runs at most once per enable, spawns a pooled or
 * instantiated blast, clears homing, and deactivates the root.
 */
using UnityEngine;

public class Grenade : MonoBehaviour {
	//Init
	public LayerMask mask = -1;
	public LayerMask collisionMask = -1;
	public GameObject myRoot; 
	public GameObject explosionPrefab; 
	public int pooledExplo = 4;
	public ParticleSystem particleChild;
	public bool manageParticle = true;
	public Rigidbody rb;
	public float upDir;
	public float force = 100f;
	public float delay = 3.8f;
	public bool randomizeDelay;  
	float birthTime;
	/// <summary>
	/// Arming time: hits before birthTime plus triggerDelay are ignored, and the trail starts after
	/// it.
	/// </summary>
	public float triggerDelay;
	float readyTime; 
	bool isDone;
    //Homing
	float minMagnitude = 2f; 
	Vector3 homingPos = Vector3.zero; 
	/// <summary>
	/// homing stays set until Explode clears it, so a setHoming call made before enabling makes
	/// OnEnable skip the launch impulse.
	/// </summary>
	bool homing; 
	bool follow;
	Transform target;
	public int travelSpeed = 35;
	public float rotSpeed = 2f;
	public bool targetHelicopter;
	public bool doDebug; 
	// The trail's place and rate, put back on reuse after an explosion detached it.
	Transform particleParent;
	Vector3 particlePos;
	Quaternion particleRot;
	float particleRate;

	void Awake () {
		if (particleChild != null) {
			particleParent = particleChild.transform.parent;
			particlePos = particleChild.transform.localPosition;
			particleRot = particleChild.transform.localRotation;
			particleRate = particleChild.emission.rate.constantMax;
		}
	}

	// Use this for initialization
	void OnEnable () {
		if (particleChild != null) {
			particleChild.transform.parent = particleParent;
			particleChild.transform.localPosition = particlePos;
			particleChild.transform.localRotation = particleRot;
			particleChild.SetEmissionRate (particleRate);
		}
		isDone = false;
		birthTime = Time.time;
		readyTime = birthTime + triggerDelay;
		rb.isKinematic = true;
		rb.isKinematic = false; 
		//Allows for randomized delays 
		float fuse = delay;
		if (randomizeDelay) {
			// e.g. delay 3.8 gives a fuse between 1.9 and 3.8 seconds.
			float min = delay / 2f;
			float max = delay; 
			// Drawn into fuse, so delay stays the longest fuse on every reuse.
			fuse = Random.Range (min, max); 
		}
		transform.localRotation = Quaternion.identity;
		//If force is zero, the item will not use physic based forces to move. 
		if(force != 0f && !homing){
			// The vector is not normalized, so upDir 1 aims at 45 degrees and gives an impulse of
			// about 1.41 times force.
			Vector3 launchVector = (transform.forward + (Vector3.up * upDir));
			rb.velocity = Vector3.zero; 
			rb.angularVelocity = Vector3.zero; 
			rb.AddForce (launchVector * force, ForceMode.Impulse); 
		}
		if( particleChild && manageParticle){
			particleChild.Stop();
			Invoke("TriggerReady",triggerDelay);
		}
		//Get helcopter. 
		if (targetHelicopter && GameManager.Instance.getHelicopter () != null) {
				setHomingAndFollow (GameManager.Instance.getHelicopter ());
		}
		// Both this and TriggerReady are Invoke calls, so the CancelInvoke before an early Explode
		// drops both.
		Invoke ("Explode", fuse);
	}
	public void setHoming(Vector3 targetPos){
		homing = true; 
		homingPos = targetPos;
		transform.rotation = Quaternion.LookRotation (transform.forward + Vector3.up); 
		rb.isKinematic = true;
		rb.isKinematic = false; 
	}
	public void setHomingAndFollow(Transform followTarget){
		// A follow already under way keeps its target; later calls are ignored until Explode
		// clears follow.
		if (follow && target != null) {
			return; 
		}
		homing = true; 
		target = followTarget;
		homingPos = target.position;
		Vector3 targetDir = homingPos - transform.position; 
		transform.rotation = Quaternion.LookRotation (targetDir);
		rb.isKinematic = true;
		rb.isKinematic = false; 
		follow = true;
	}
	void Update() {
		if (!homing) {
			return; 
		}
		//If following move target pos to target.  
		if (follow && target != null) {
			homingPos = target.position; 
		}
		Vector3 targetDir = homingPos - transform.position; 
		Quaternion destRotation = Quaternion.LookRotation(targetDir); 
		// Slerp with deltaTime times rotSpeed turns only part of the way each frame; e.g. rotSpeed
		// 2 at 100 fps closes 2% of the remaining angle. Velocity is then overwritten, so forces
		// do not build up while homing.
		transform.rotation = Quaternion.Slerp (transform.rotation, destRotation, Time.deltaTime * rotSpeed);
		rb.velocity = transform.forward *  travelSpeed;
	}
	void TriggerReady(){
		particleChild.Play(); 
	}
	void Explode(){  
		// isDone limits Explode to one run per enable; OnEnable clears it.
		if(isDone){
			return; 
		}
		isDone = true;
		if (particleChild != null) {
			// The unparented trail stays active while the root is disabled, so its existing
			// particles can fade in place; OnEnable reattaches it.
			particleChild.transform.parent = null; 
			particleChild.SetEmissionRate (0);
			particleChild.Stop ();
		}
		//If there is a pool. Get pooled object.
		if (BulletPooler.current != null) {
			GameObject obj = BulletPooler.current.getPDamage (pooledExplo);
			if (obj != null) {
				obj.transform.position = transform.position; 
				obj.transform.rotation = Quaternion.identity; 
				obj.SetActive (true);
			} else {
				MyDebug.Log ("error getting damage obj from pool");
			}
		} else if (explosionPrefab != null) {
			Instantiate (explosionPrefab, transform.position, Quaternion.identity);
		}
		// Resets to the parent origin so a pooled root starts from its spawn point next time,
		// thrown again rather than homing on the last target.
		transform.localPosition = Vector3.zero;  
		homing = false;
		follow = false;
		target = null;
		// Syncs the rigidbody to the reset transform so it does not keep the old world position.
		rb.position = transform.position; 
		rb.isKinematic = true;
		rb.isKinematic = false; 
		//Deactivate or return to pool. 
		if (myRoot != null) {
			// Disabling myRoot, when set, takes its whole object down; otherwise only this object
			// is disabled.
			myRoot.SetActive (false);
		} else {
			gameObject.SetActive (false);
		}
	}
	void OnCollisionEnter(Collision collision){
		if(isDone || Time.time < readyTime){
			return; 
		} 
		// Only layers whose bit is set in mask cause an early explosion; e.g. layer 8 tests bit
		// value 256.
		if( ( 1 << collision.gameObject.layer ) != 0 && (mask & (1 << collision.gameObject.layer)) != 0){
			if (doDebug) {
				MyDebug.Log (gameObject.name + " COLLIDED with " + collision.gameObject.name);
			}
			CancelInvoke (); 
			Explode ();
		} 
	}
	void OnTriggerEnter(Collider other) {
		if(isDone || Time.time < readyTime){
			return; 
		} 
		if((1 << other.gameObject.layer) != 0 && (mask & (1 << other.gameObject.layer)) != 0){
			if (doDebug) {
				MyDebug.Log (gameObject.name + " TRIGGER HIT with " + other.gameObject.name);
			}
			CancelInvoke (); 
			Explode (); 
		}
	}
}
