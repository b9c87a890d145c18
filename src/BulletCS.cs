/*
 * Fires one instant-hit shot each time the object starts or is re-enabled, finds the end point
 * with a physics cast, shows a short tracer with a LineRenderer, and then deactivates the object.
 * Shoot uses BoxcastShoot for players (unless bypassBoxcast is set) and RaycastShoot otherwise.
 * Both casts write bulletStartPoint, bulletEndPoint and bulletHit, which Shoot then reads to
 * choose the tracer width and duration and to spawn impact effects. LateUpdate watches
 * lineDuration and hides the line, and HideBulletLine's SetActive(false) is what lets BulletPooler
 * hand the object out again.
 */
using UnityEngine;

public class BulletCS : MonoBehaviour
{
	public int pooledExplo;
	public GameObject myExplo;
	public LineRenderer lineRenderer;
	/// <summary>
	/// Time.time at which the tracer expires; DrawBulletLine(float) sets it and LateUpdate polls
	/// it.
	/// </summary>
	private float lineDuration;
	public bool bypassBoxcast;
	public LayerMask mask = -1;
	public LayerMask rayMask = -1;
	private Vector3 bulletStartPoint = Vector3.zero;
	private Vector3 bulletEndPoint = Vector3.zero;
	private float fireRate = 0.2f;
	public float shootDistance = 10f;
	public float unsharpUpDown = 0.05f;
	/// <summary>
	/// Half-range of the random sideways spread in RaycastShoot, as a fraction of the forward
	/// vector.
	/// </summary>
	public float unsharpLeftRight = 0.06f;
	public float startWidthThin = 0.22f;
	public float endWidthThin = 0.17f;
	public float startWidthFat = 0.6f;
	public float endWidthFat = 0.4f;
	private float startWidth = 0.5f;
	private float endWidth = 0.35f;
	/// <summary>
	/// BoxCast takes half extents, so with these defaults the swept box is 0.4 wide, 1.0 tall and
	/// 0.1 deep.
	/// </summary>
	public float boxWidth = 0.2f;
	public float boxHeight = 0.5f;
	private float boxDepth = 0.05f;
	private bool bulletHit;
	private bool firing;
	private float leftRightRecoil;
	private float upDownRecoil;
	private Vector3 origo = Vector3.zero;
	private bool origoSet;
	public bool isPlayer = true;
	public bool doDebug;
	public float bulletDuration = 0.03f;
	public bool useOnEnable;
	public bool shootTriggers;
	public bool doAnimate;



	/// <summary>
	/// Once set, this position replaces transform.position as the start of every later cast from
	/// this instance, because nothing shown clears origoSet.
	/// </summary>
	public void SetOrigin(Vector3 pos)
	{
		origo = pos;
		origoSet = true;
		Debug.Log("origo set: " + origo);
	}
	
	/// <summary>
	/// Pooled bullets are reused by toggling them active, and Start runs only once per object, so
	/// useOnEnable makes each activation fire a new shot.
	/// </summary>
	void OnEnable()
	{
		if (useOnEnable)
		{
			Prepare();
			Shoot();
		}
	}
	
	/// <summary>
	/// Collapses both points to the current position and hides any stale tracer before a new shot.
	/// </summary>
	void Prepare()
	{
		bulletStartPoint = transform.position;
		bulletEndPoint = transform.position;
		if (lineRenderer != null)
		{
			lineRenderer.enabled = false;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		if (!useOnEnable)
		{		
			Prepare();
			Shoot();
		}
	}

	void LateUpdate()
	{
		if (doDebug)
		{
			Debug.DrawRay(bulletStartPoint, transform.forward * shootDistance, Color.yellow);
		}
		
		// Once the tracer time has passed, HideBulletLine also deactivates the object unless
		// doDebug is set, which ends the shot.
		if (Time.time > lineDuration)
		{
			HideBulletLine();
		}
		else
		{
			// Each frame eases the widths toward 0.03 and 0.05 by a factor of deltaTime*2. At 60
			// fps that factor is about 0.033, so a 0.6 start width becomes roughly 0.58 after one
			// frame.
			if (doAnimate)
			{
				float startW = Mathf.Lerp(lineRenderer.startWidth, 0.03f, Time.deltaTime * 2f);
				float endW = Mathf.Lerp(lineRenderer.endWidth,     0.05f, Time.deltaTime * 2f);
				lineRenderer.SetWidth(startW, endW);
			}
		}		
	}
	
	void Shoot ()
	{
		bulletHit = false;
		firing = true;
		if (isPlayer && !bypassBoxcast)
		{			
			BoxcastShoot();
		}
		else
		{
			RaycastShoot();
		}
		// A hit keeps the tracer twice as long: 0.06 s with the default bulletDuration of 0.03.
		if (bulletHit)
		{
			DrawBulletLine(bulletDuration * 2f);
			
			// The tracer is drawn before this move, so a player's line still starts at the firing
			// position, and the effects below spawn at the impact point.
			transform.position = bulletEndPoint;
			
			if (isPlayer)
			{
				if (BulletPooler.current != null)
				{
					// pooledExplo selects which player-damage pool to draw from; null means that
					// pool is missing or fully in use.
					GameObject damageEffect = BulletPooler.current.getPDamage(pooledExplo);
					if (damageEffect != null)
					{
						damageEffect.transform.position = transform.position;
						damageEffect.transform.rotation = Quaternion.identity;
						damageEffect.SetActive(true);
					}
					else
					{
						MyDebug.Log("error getting damage obj from pool");
					}
				}
			}
			else
			{
				if (myExplo != null)
				{
					Instantiate (myExplo, transform.position, Quaternion.identity);
				}
			}
			
			if (GameManager.Instance.getFireBullets() && GameManager.Instance.flameBullet != null)
			{
				Instantiate(GameManager.Instance.flameBullet, transform.position, Quaternion.identity);
			}
		}
		else
		{
			DrawBulletLine(bulletDuration);
		}
		
	}
	
	
	void RaycastShoot ()
	{
		Vector3 shootDir = transform.forward;
		// Adds up to ±0.06 of right to forward and renormalizes below; a full 0.06 offset turns
		// the shot about 3.4 degrees sideways.
		leftRightRecoil = Random.Range(-unsharpLeftRight, unsharpLeftRight);
		shootDir = shootDir + transform.right * leftRightRecoil;
		
		bulletStartPoint = transform.position;
		if (origoSet)
		{
			bulletStartPoint = origo;
		}
		
		// On a miss the end point is the full shootDistance along the spread direction; a hit
		// overwrites it with hit.point.
		bulletEndPoint = bulletStartPoint +	(shootDir.normalized * shootDistance);
		
		Vector3 ray = bulletEndPoint - bulletStartPoint;
		
		
		if (doDebug)
		{
			Debug.DrawRay(bulletStartPoint, ray, Color.magenta);
		}
		
		RaycastHit hit = new RaycastHit();
		// shootTriggers decides whether trigger colliders can stop the ray; the two branches
		// differ only in that flag.
		if (shootTriggers)
		{
			if (Physics.Raycast (bulletStartPoint, shootDir, out hit, shootDistance, rayMask, QueryTriggerInteraction.Collide))
			{
				MyDebug.Log("raycast hits: [" + hit.collider.gameObject.name + "] in hierarchy of " + hit.collider.transform.root.gameObject.name);
				bulletEndPoint = hit.point;
				bulletHit = true;
				ray = bulletEndPoint - bulletStartPoint;
				
				if (doDebug)
				{
					Debug.DrawRay(bulletStartPoint, ray, Color.red);
				}
			}
		}
		else
		{
			if (Physics.Raycast (bulletStartPoint, shootDir, out hit, shootDistance, rayMask, QueryTriggerInteraction.Ignore))
			{
				MyDebug.Log("raycast hits: [" + hit.collider.gameObject.name + "] in hierarchy of " + hit.collider.transform.root.gameObject.name);
				bulletEndPoint = hit.point;
				bulletHit = true;
				ray = bulletEndPoint - bulletStartPoint;
				
				if (doDebug)
				{
					Debug.DrawRay(bulletStartPoint, ray, Color.red);
				}
			}
		}	
	}	
	
	
	void SpherecastShoot()
	{
		
	}
	
	void BoxcastShoot ()
	{		
		Vector3 shootDir = transform.forward;
		
		bulletStartPoint = transform.position;
		if (origoSet)
		{
			bulletStartPoint = origo;
		}
		
		bulletEndPoint = bulletStartPoint + (shootDir * shootDistance);
		
		RaycastHit hit;
		
		// The box hit is then confirmed with a ray from the start point toward hit.point, so a
		// target the box only grazes behind cover does not count.
		if (Physics.BoxCast(bulletStartPoint, new Vector3(boxWidth, boxHeight, boxDepth), shootDir, out hit, Quaternion.identity, shootDistance, mask, QueryTriggerInteraction.Ignore))
		{
			if (doDebug)
			{
				GameObject bullseye = GameObject.CreatePrimitive(PrimitiveType.Cube);
				bullseye.SetActive(false);
				bullseye.GetComponent<BoxCollider>().enabled = false;
				bullseye.GetComponent<MeshRenderer>().material.color = Color.blue;
				bullseye.name = "osumakohta";				
				bullseye.transform.position = hit.point;
				bullseye.SetActive(true);
			}
			
			MyDebug.Log("Boxcast finds: \"" + hit.collider.transform.root.gameObject.name + "\". Doubletsekataan viela nakyvyys kohteeseen...");
			
			GameObject target = hit.collider.gameObject;
			
			// If the confirmation below fails, bulletHit stays false, but the thin tracer still
			// ends at this boxcast point rather than at full range.
			bulletEndPoint = hit.point;
			
			Vector3 raysDir = hit.point - bulletStartPoint;
			raysDir.Normalize();
			
			if (doDebug)
			{
				Debug.DrawRay(bulletStartPoint, raysDir * shootDistance, Color.cyan);
			}
			
			RaycastHit hitRay;
			// This ray takes no layer mask, so colliders that mask excludes can still block it.
			if (Physics.Raycast (bulletStartPoint, raysDir, out hitRay, shootDistance))
			{
				// Accepts the ray's collider when it is the boxcast collider's object or when its
				// root is that object; any other first hit counts as an obstruction.
				if (hitRay.collider.gameObject == target || hitRay.collider.transform.root.gameObject == target) //check parents too
				{
					bulletEndPoint = hitRay.point;
					if (isPlayer)
					{
						MyDebug.Log("Alright, boxcast hit confirmed: \"" + hitRay.collider.transform.root.gameObject.name + "\".");
					}
					bulletHit = true;
					
					if (doDebug)
					{
						Vector3 ray = bulletEndPoint - bulletStartPoint;
						Debug.DrawRay(bulletStartPoint, ray, Color.blue);
					}
				}
				else
				{
					MyDebug.Log("something in front of target, cancelling boxcast shooting " + hitRay.collider.transform.root.gameObject.name);
				}
			}
			else
			{
				//no target, cancelling boxcast shooting
				MyDebug.Log("no target, cancelling boxcast shooting");
			}
		}
		else
		{
			MyDebug.Log("boxcast didnt hit at all");
			// Without a box hit, the shot falls back to a spread raycast, which recomputes the
			// start and end points.
			RaycastShoot();
		}		
	}
	
	/// <summary>
	/// Miss tracer with thin widths. A player's line starts at the object's position and others
	/// start at bulletStartPoint; the two can differ after SetOrigin.
	/// </summary>
	void DrawBulletLine()
	{
		startWidth = startWidthThin;
		endWidth = endWidthThin;
		
		if (lineRenderer != null)
		{
			lineRenderer.SetWidth(startWidth, endWidth);
			if (isPlayer)
			{
				lineRenderer.SetPosition(0, transform.position);
			}
			else
			{
				lineRenderer.SetPosition(0, bulletStartPoint);
			}
			
			lineRenderer.SetPosition(1, bulletEndPoint);
			lineRenderer.enabled = true;	
		}
	}
	
	/// <summary>
	/// Sets the expiry time, then picks the fat (hit) or thin (miss) variant from bulletHit, which
	/// Shoot and the cast methods set beforehand.
	/// </summary>
	void DrawBulletLine(float duration)
	{		
		lineDuration = Time.time + duration;
		
		if (bulletHit)
		{
			DrawBulletLine(bulletEndPoint);
		}
		else
		{
			DrawBulletLine();
		}
	}
	
	/// <summary>
	/// Hit tracer, the same as the thin variant but with the fat widths; it also stores end as
	/// bulletEndPoint.
	/// </summary>
	void DrawBulletLine(Vector3 end)
	{
		if (lineRenderer != null)
		{
			startWidth = startWidthFat;
			endWidth = endWidthFat;
			
			lineRenderer.SetWidth(startWidth, endWidth);
			
			bulletEndPoint = end;
			
			if (isPlayer)
			{
				lineRenderer.SetPosition(0, transform.position);
			}
			else
			{
				lineRenderer.SetPosition(0, bulletStartPoint);
			}
			
			lineRenderer.SetPosition(1, bulletEndPoint);
			lineRenderer.enabled = true;	
		}
	}
	
	/// <summary>
	/// Deactivating marks this instance free for BulletPooler's getters, which look for inactive
	/// objects; with doDebug the object stays active and is never reclaimed.
	/// </summary>
	void HideBulletLine()
	{		
		if (lineRenderer != null)
		{
			lineRenderer.SetPosition(0, transform.position);
			lineRenderer.SetPosition(1, transform.position);
			lineRenderer.enabled = false;
		}
		if (!doDebug)
		{
			gameObject.SetActive(false);
		}
	}
	
	
	
	
	
	/// <summary>
	/// Returns the fixed 0.2 value, since nothing shown changes fireRate.
	/// </summary>
	public float getRateOfFire()
	{
		return fireRate;
	}
	
}
