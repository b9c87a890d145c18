/*
 * Holds a bridge body frozen and without gravity until it breaks. It breaks when a Player root
 * stays in its trigger, or a layer-19 object stays in contact, for more than 2 seconds in total,
 * or when ManualCollision is called. Breaking enables gravity, and Update then clears all
 * constraints and eases drag down.
 */
using UnityEngine;

public class BreakableBridge : MonoBehaviour {

	public bool broken;
	public Rigidbody rb;
	public float collisionTime;
	private Quaternion deltaRot;
	// Use this for initialization
	void Start ()
	{
		if(rb)
		{
			rb.useGravity = false;
			rb.Sleep();
			rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ
				| RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		}
		broken = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(broken && rb)
		{
			// Constraints are cleared every frame once broken, and drag eases toward 0.01. For
			// example, drag 1 with deltaTime 0.02 becomes about 0.80.
			rb.constraints = 0;
			rb.drag = Mathf.Lerp(rb.drag, 0.01f, Time.deltaTime * 10f );
		}
	}

	public void ManualCollision ()
	{
		broken = true;
		rb.useGravity = true;
	}

	void OnTriggerEnter(Collider other)
	{
		if(broken)
		{
			return;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if(broken || other.transform.root.gameObject.tag != "Player")
		{
			return;
		}
		// Trigger and collision stays add to the same counter, and either kind of exit resets it
		// to zero.
		collisionTime += Time.deltaTime;
		if(collisionTime > 2 )
		{
			broken = true;
			rb.useGravity = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(broken)
		{
			return;
		}
		collisionTime = 0;
	}

	void OnCollisionEnter(Collision collision)
	{
		print("dsadsa sad " + collision.gameObject.name);
	}

	void OnCollisionStay(Collision collisionInfo)
	{
		if(broken || collisionInfo.gameObject.layer != 19)
		{
			return;
		}
		collisionTime += Time.deltaTime;
		if(collisionTime > 2 )
		{
			broken = true;
			rb.useGravity = true;
		}
	}

	void OnCollisionExit(Collision collisionInfo)
	{
		if(broken)
		{
			return;
		}
		collisionTime = 0;
	}
}
