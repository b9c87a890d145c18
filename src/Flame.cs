/*
 * Runs a pooled flame projectile. On enable it resets its transform, applies one impulse, and
 * mutes its particle child. It then grows, pulses colour, and starts the particles once
 * triggerDelay has passed. The first hit on a layer in mask after that spawns a fire object, from
 * BulletPooler or firePrefab, at the bottom of the hit collider and deactivates the flame. If
 * nothing is hit before delay runs out, it deactivates with an optional explosion instead. Both
 * removals detach the particle child so it can fade, and OnEnable re-attaches it with the values
 * captured in Awake.
 */
using UnityEngine;

public class Flame : MonoBehaviour  {

	public GameObject myRoot;
	public LayerMask mask = ~0;
	public LayerMask collisionMask = ~0;
	public GameObject explosionPrefab;
	public GameObject firePrefab;
	public ParticleSystem particleChild;
	public Rigidbody rb;
	

	public bool manageParticle = true;
	public float upDir;
	public float force = 100.0f;
	public float yFix;
	private float birthTime;
	public float triggerDelay;
	public float delay = 3.8f;
	private float readyTime;
	private bool isDone;
	public bool doDebug;
	public Renderer myRend;
	public Color flameFrom = Color.red;
	public Color flameTo = Color.yellow;
	private Color lerpedColor = Color.white;
	private float colorTime;
	private bool triggered;
	private bool removed;
	private float minMagnitude = 2.0f;
	// The particle child's place and rate, put back on reuse after a removal detached it.
	private Transform particleParent;
	private Vector3 particlePos;
	private Quaternion particleRot;
	private float particleRate;

	// Grow and Scale
	public float endScale = 1.5f;
	public float scalingSpeed = 5.0f;


	void Awake()
	{
		if(particleChild!=null)
		{
			particleParent = particleChild.transform.parent;
			particlePos = particleChild.transform.localPosition;
			particleRot = particleChild.transform.localRotation;
			// Keeps the original emission rate, since removal sets it to zero.
			particleRate = particleChild.emission.rate.constantMax;
		}
	}

	void OnEnable() 
	{
		if(particleChild!=null)
		{
			particleChild.transform.parent = particleParent;
			particleChild.transform.localPosition = particlePos;
			particleChild.transform.localRotation = particleRot;
			particleChild.SetEmissionRate(particleRate);
		}
		// The object is reused from a pool, so the scale grown in the last life and any yFix
		// offset are undone here.
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
		isDone = false;
		removed = false;
		triggered = false;
		birthTime = Time.time;
		readyTime = birthTime + triggerDelay;

		if(yFix!=0.0f)
			transform.Translate(Vector3.up*yFix);

		// Clears leftover motion first so the impulse below is the only velocity.
		ZeroVelocity();

		if(force!=0.0f)
		{
			// With upDir 0.5, the push is forward plus half a unit up, scaled by force.
			Vector3 dir = transform.forward + (Vector3.up*upDir);
			rb.AddForce(dir*force,ForceMode.Impulse);
		}

		if(particleChild!=null && manageParticle)
		{
			particleChild.Stop();
		}
	}


	void Update()
	{
		Scale ();

		colorTime = Time.time - birthTime;
		// PingPong sweeps 0 to 1 and back each second: flameFrom at 0 s, flameTo at 0.5 s,
		// flameFrom again at 1 s.
		lerpedColor = Color.Lerp(flameFrom, flameTo, Mathf.PingPong(colorTime * 2.0f, 1.0f));
		if (myRend != null) {
			myRend.material.color = lerpedColor;
		}

		if(!triggered && Time.time > birthTime+triggerDelay)
		{
			TriggerReady();
		}

		if(!removed && Time.time > birthTime+delay)
		{
			RemoveWithSmoke();
		}
	}

	void TriggerReady()
	{
		triggered = true;
		if(particleChild!=null)
			particleChild.Play();

	}

	void Scale ()
	{
		Vector3 targetScale = Vector3.one * endScale;
		// Grows at scalingSpeed units per second; from 1 to 1.5 at speed 5, this takes 0.1 s.
		transform.localScale = Vector3.MoveTowards(transform.localScale, targetScale, Time.deltaTime * scalingSpeed);
	}

	void Ignite (Transform parent, Vector3 pos)
	{
		// Guards against a second hit in the same frame, or after removal, spawning another fire.
		if (isDone)
			return;

		isDone = true;

		// The pool takes priority; firePrefab is used only when no pooler exists.
		if(BulletPooler.current!=null)
		{
			GameObject fireObj = BulletPooler.current.getPDamage(EXPLOSIONTYPE.FIRE);
			if( fireObj != null ) 
			{
				fireObj.transform.position = pos;
				fireObj.transform.rotation = Quaternion.identity;
				fireObj.transform.parent = parent;
				fireObj.SetActive(true);
			}
			else
			{
				MyDebug.Log("error getting damage obj from pool");
			}
		}
		else if(firePrefab != null)
		{
			GameObject fireObj = Instantiate(firePrefab, pos, Quaternion.identity);
			fireObj.transform.parent = parent;
		}
		
		Remove ();
	}


	void RemoveWithSmoke()
	{
		removed = true;
		isDone = true;
		
		if(particleChild)
		{
			// Unparenting keeps the particles alive after the root is deactivated, and zero
			// emission lets the existing ones die out.
			particleChild.transform.parent = null;
			particleChild.SetEmissionRate(0.0f);
			particleChild.Stop();
		}
		
		if (explosionPrefab) {
			GameObject.Instantiate (explosionPrefab, transform.position, Quaternion.identity);
		}
		
		// Deactivation rather than Destroy lets the pool reuse the object.
		if(myRoot!=null)
			myRoot.SetActive (false);
		else
			gameObject.SetActive (false);
	}

	void Remove()
	{
		isDone = true;
		
		if(particleChild)
		{
			particleChild.transform.parent = null;
			particleChild.SetEmissionRate(0.0f);
			particleChild.Stop();
		}

		if(myRoot!=null)
			myRoot.SetActive (false);
		else
			gameObject.SetActive (false);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if (isDone || Time.time<readyTime)
			return;
		
		// Tests the hit layer's bit in mask; layer 8 checks bit value 256.
		if ((mask.value & 1 << collision.gameObject.layer) != 0) 
		{
			if(doDebug)MyDebug.Log(gameObject.name + " COLLIDED with " + collision.gameObject.name);
			
			// Places the fire at the bottom centre of the collider's bounds and parents it to what
			// was hit, so it moves with it.
			Ignite (collision.transform, collision.collider.bounds.center - new Vector3 (0, collision.collider.bounds.extents.y, 0));
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (isDone || Time.time<readyTime)
			return;
		
		if ((mask.value & 1 << other.gameObject.layer) != 0) 
		{
			
			if(doDebug)MyDebug.Log(gameObject.name + " TRIGGER HIT with " + other.gameObject.name);
			Ignite (other.transform, other.bounds.center - new Vector3 (0, other.bounds.extents.y, 0));
		}
	}


	void OnDisable()
	{
		ZeroVelocity();
	}

	void ZeroVelocity()
	{
		if(rb!=null)
		{
			// Toggling kinematic on and off stops the body's motion so no velocity carries into
			// the next use.
			rb.isKinematic = true;
			rb.isKinematic = false;
		}
	}
}
