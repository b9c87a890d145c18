/*
 * Tracks hitpoints on a scene object and breaks it once, spawning pooled effects, optional money
 * pickups, and then deactivating it. Damage arrives through three paths: OnCollisionEnter turns
 * impact speed into damage, GotShot takes weapon hits, and GotHit takes collision hits. All three
 * feed DealDamage, which raises the alert chosen by alertMode and calls Break when hitpoints reach
 * zero. When isTrigger is set, the object skips hitpoints entirely and breaks on the first Player
 * or Enemy contact. The broken flag makes Break run only once.
 */
using UnityEngine;

[RequireComponent(typeof(Osuma))]

public class Breakable : MonoBehaviour {


	public enum Size
	{
		small,
		medium,
		large
	}
	public enum MaterialType
	{
		none,
		concrete,
		wood,
		vehicle,
		glass,
		stone,
		puff
	}
	public enum ExplosionType
	{
		none,
		fiery,
		dusty
	}
	public enum AlertMode
	{
		none,
		raiders,
		cops
	}

	public Size mySize;
	public bool lightFire = true;
	public MaterialType debris;
	public ExplosionType explosive;
	public int hitpoints = 15;
	/// <summary>
	/// Set from hitpoints in Start; isBroken compares against it to tell whether any damage was
	/// taken.
	/// </summary>
	private int initHitpoints = 15;
	private Rigidbody rb;
	public Collider colli;
	public bool isTrigger;
	private bool broken;
	public bool collisionBump;
	public AlertMode alertMode;
	public bool groundKills;


	private int spawnArea = 6;
	private int value = 5;
	/// <summary>
	/// Seconds after the first shot of a burst during which further shots count as rapid fire.
	/// </summary>
	private float minimumRateOfFire = 0.4f;
	private float damagePerSecond;
	private float firstDamage;
	private float lastDamage;
	public bool moneyReward = true;
	private bool rapidFire;


	void Start () 
	{
		if(!GetComponent<Osuma>())
		{
			Osuma o = gameObject.AddComponent<Osuma>();
			o.myModule = Osuma.DamageModule.Breakable;
		}
		if(!rb && GetComponent<Rigidbody>())
		{
			rb = GetComponent<Rigidbody>();
		}

		if(colli == null)
		{
			colli = GetComponent<Collider>();
		}
		// Trigger-mode objects lose gravity so they stay in place and break on touch instead of
		// taking collision damage.
		colli.isTrigger = isTrigger;
		if(rb)
		{
			rb.useGravity = !isTrigger;
		}
		// Detaching keeps the world position and frees the object from its former parent's
		// movement and activation.
		transform.parent =null;
		// Captures the configured start value after inspector values are applied.
		initHitpoints = hitpoints;
	}


	void OnCollisionEnter(Collision collision)
	{
		// Only car collision from here.
		if(isTrigger || broken)
		{
			return;
		}

		GameObject target = collision.transform.root.gameObject;

		if(groundKills)
		{
			// With groundKills, touching anything on layer 15 breaks the object at once; GotHit(1)
			// still applies any bump and raises alerts first.
			if (collision.gameObject.layer == 15)
			{
				GotHit(1);
				Break();
			}
		}

		// Only objects whose root is tagged Player or Enemy deal collision damage.
		if (target.tag != "Player" && target.tag != "Enemy")
			return;
		
		// Damage.
		float velocity = collision.relativeVelocity.magnitude;
		// Speed is scaled down, clamped to 0–2 and floored. For example, 25 becomes 2.5, then 2,
		// so damage is 2; 8 becomes 0.8, then 0, so damage is 0.
		velocity /= 10f;
		velocity = Mathf.Floor(Mathf.Clamp(velocity, 0f, 2f));

		int damage = (int) velocity;
		// A layer-16 hitter with turbo active adds 2, so the 2-damage example becomes 4.
		if (target.layer == 16 && GameManager.Instance.getTurbo())
		{
			damage += 2;
		}
		GotHit(damage);
	}

	public void GotShot (int damage)
	{
		lastDamage = Time.time;
		// The window is measured from the burst's first shot. For example, shots at 1.0 and 1.3
		// count as rapid, but a shot at 1.5 is past 1.4, so it is not rapid and restarts the
		// window.
		if (lastDamage < firstDamage + minimumRateOfFire)
		{
			rapidFire = true;
		}
		else
		{
			rapidFire = false;
			firstDamage = Time.time;
		}

		if(lightFire && rapidFire && ExplosionPooler.current != null)
		{
			// The fire is parented to the object, so it follows it and is hidden with it when
			// Break deactivates the object.
			GameObject firePointer = ExplosionPooler.current.getFire(0);
			if(firePointer != null)
			{
				firePointer.transform.position = transform.position;
				firePointer.transform.parent = transform;
				firePointer.SetActive(true);			
			}
		}

		// A zero-damage shot still updates the rapid-fire window and may light fire.
		if (damage > 0)
		{
			DealDamage(damage);
		}
	}
	public void GotHit(int damage)
	{
		// A kinematic body is woken, lifted 0.1 and given an upward impulse equal to its mass, a
		// velocity change of 1 unit per second. This happens only once, because the body stays
		// non-kinematic afterwards.
		if(collisionBump && rb != null && rb.isKinematic)
		{
			rb.isKinematic = false;
			rb.position = transform.position + Vector3.up * 0.1f;
			rb.AddForce(Vector3.up * rb.mass, ForceMode.Impulse);
		}

		if (damage > 0)
		{
			// Sound plays only for positive damage.
			SoundManager.Instance.SomethingGotHit ();

			DealDamage(damage);
		}
	}

	private void DealDamage(int damage)
	{
		// Deal damage.
		hitpoints -= damage;

		// Every damaging hit raises the alert again, including the one that breaks the object.
		switch(alertMode)
		{
			case AlertMode.raiders:
				GameManager.Instance.AlertRaiders();
				break;
			case AlertMode.cops:
				GameManager.Instance.AlertCops();
				break;
		}
		if(hitpoints <= 0)
		{
			Break ();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(!isTrigger || broken)
		{
			return;
		}
		GameObject target = other.transform.root.gameObject;
		if (target.tag != "Player" && target.tag != "Enemy")
		{
			return;
		}
		Break ();
	}

	public void Break()
	{
		// No recoursive stuff allowed.
		if (broken)
		{
			return;
		}
		broken = true;

		// Effects need both singletons; without them the object still pays out money and
		// deactivates.
		if(GameManager.Instance != null && ExplosionPooler.current != null)
		{
			// Exposion
			switch (explosive)
			{
			case ExplosionType.fiery:
			{
				// The size cast picks the pool entry: small 0, medium 1, large 2.
				GameObject fiery = ExplosionPooler.current.getFiery((int) mySize);
				if(fiery != null)
				{
					fiery.transform.position = transform.position;
					fiery.SetActive(true);
				}
			}
				break;
			case ExplosionType.dusty:
			{
				GameObject dusty = ExplosionPooler.current.getDusty((int) mySize);
				if(dusty != null)
				{
					dusty.transform.position = transform.position;
					dusty.SetActive(true);
				}
			}
				break;
			}

			// Debris
			switch (debris)
			{
			case MaterialType.concrete:
			{
				GameObject con = ExplosionPooler.current.getConcreteDebris((int) mySize);
				if(con != null)
				{
					con.transform.position = transform.position;
					con.SetActive(true);
				}
			}
				break;
			case MaterialType.wood:
			{
				GameObject con = ExplosionPooler.current.getWoodDebris((int) mySize);
				if(con != null)
				{
					con.transform.position = transform.position;
					con.SetActive(true);
				}
			}
				break;
			case MaterialType.vehicle:
			{
				GameObject con = ExplosionPooler.current.getVehicleDebris((int) mySize);
				if(con != null)
				{
					con.transform.position = transform.position;
					con.SetActive(true);
				}
			}
				break;
			case MaterialType.glass:
			{
				GameObject con = ExplosionPooler.current.getGlassDebris((int) mySize);
				if(con != null)
				{
					con.transform.position = transform.position;
					con.SetActive(true);
				}
			}
				break;
			case MaterialType.stone:
			{
				GameObject con = ExplosionPooler.current.getStoneDebris((int) mySize);
				if(con != null)
				{
					con.transform.position = transform.position;
					con.SetActive(true);
				}
			}
				break;
			}
		}
		if (moneyReward)
		{
			Reward();
		}
		// Deactivation stops further physics callbacks; broken stays set.
		gameObject.SetActive (false);
	}
	
	private void Reward()
	{
		// Exception.
		if(GameManager.Instance.isOmegaMan())
		{
			return;
		}
		// Pickups form an arc with radius spawnArea, 3 units up. Each one is turned -40° about the
		// up axis from the last, so five pickups span -40° to -200° from forward.
		Vector3 spawnPlace = Vector3.forward * spawnArea;
		for(int i = 0; i < value; i++ )
		{
			GameObject money = ScorePooler.current.GetMoney(1);
			// Check.
			if(money == null)
			{
				// A missing pickup is skipped without turning the offset, so the remaining ones
				// still sit at consecutive steps.
				continue;
			}
			spawnPlace = Quaternion.AngleAxis(-40f, Vector3.up) * spawnPlace;
			money.transform.position = transform.position + spawnPlace + Vector3.up * 3f;
			money.SetActive (true);
		}
	}

	public bool isBroken()
	{
		// Reports true after any damage, not only after Break: 15 hitpoints dropping to 14 already
		// counts.
		bool isBroken = false;
		if(hitpoints < initHitpoints || broken)
		{
			isBroken = true;
		}
		return isBroken;
	}

	/// <summary>
	/// Shows a pooled floating label one unit above the object with the given text. Nothing is
	/// shown when the GUI pool is absent or returns nothing.
	/// </summary>
	public void GUIHelper(string teksti)
	{
		if(GUIPooler.current == null)
		{
			return;
		}

		GameObject hpPointer = GUIPooler.current.GetHpNPC();
		if(hpPointer != null)
		{
			hpPointer.transform.position = transform.position + Vector3.up;
			hpPointer.SetActive(true);
			hpPointer.SendMessage("Show", teksti);
		}
		
	}
}
