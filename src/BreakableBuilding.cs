/*
 * Keeps all parts kinematic until the first Player-root collision. That collision disables the
 * main collider and lets every part fall under gravity.
 */
using UnityEngine;

public class BreakableBuilding : MonoBehaviour {

	public Rigidbody[] myParts;
	public bool broken;
	public Collider colli;

	void Awake ()
	{
		foreach(Rigidbody part in myParts)
		{
			part.isKinematic = true;
			part.useGravity = false;
		}
	}

	void Rumble ()
	{
		broken = true;
		colli.isTrigger = true;
		colli.enabled = false;
		foreach(Rigidbody part in myParts)
		{
			part.isKinematic = false;
			part.useGravity = true;
		}
	}

	void OnCollisionEnter (Collision collision)
	{
		if(broken || collision.transform.root.gameObject.tag != "Player")
		{
			return;
		}
		Rumble();
	}

}
