/*
 * Flies a helicopter that, while the GameManager reports an alert, hovers at an offset beside the
 * player, fires missiles and drives a GunControl minigun. When not alerted, it flies back to its
 * start point. Update runs timing, aim, tilt and shooting. FixedUpdate does the movement, and a 2
 * s repeating ChangePos flips which side it hovers on. ShootMissile sets firing and Aim sets aim,
 * and both are read by ShootMinigun and Tilting. Heavy hits lower hitpoints; at zero it drops
 * pooled wreckage and teleports home.
 */
using UnityEngine;

public class Helicopter : MonoBehaviour {

    public GunControl gunCtrl;
    public Transform target;
    private Vector3 startPos;
    public Transform myMesh;

    public float xOffset = 5;
    public float zOffset = 5;
    float followTime = 1.2f;
    public float height = 7f;

    /// <summary>
    /// Indexed by wave tier in Move: waves below 10, 10 to 19, and 20 on.
    /// </summary>
    float[] followTimes = {1.2f, 0.8f, 0.55f};
    float[] xzOffsets = { 5.5f, 3.5f, 2.4f};

    public GameObject missile;

    public int missileWave = 8;

    float lastAim = 0;
    public float aimRate = 0.4f;
    /// <summary>
    /// Minimum seconds between missiles.
    /// </summary>
    float fireRate = 2.0f;
    private float lastShot;

    /// <summary>
    /// Set each frame by ShootMissile when the target is in range.
    /// </summary>
    public bool firing;
    float dist;

    public GameObject myLightPrefab;
    public Renderer headLight;
    public float shootDist = 10;
    Vector3 wantedPos;
    public float unsharpFactor = 0.5f;
    Vector3 aim;
    Vector3 velocity = Vector3.zero;
    bool close;

    public int missileCount = 10;

    Rigidbody rb;
    /// <summary>
    /// Set on destruction to freeze Update, FixedUpdate and ChangePos; TeleportHome clears it at
    /// its end when it runs past its atHome check.
    /// </summary>
    bool bump;

    private float tiltSpeed = 1f;
    private float tiltAngle = 26.0f;
    float tilttaus;
	Vector3 myVelocity;
    private Vector3 prevPos;
    /// <summary>
    /// Counts alerted seconds; past the GameManager's duration, Retreat resets it.
    /// </summary>
    [SerializeField]
    float flightTime;
    [SerializeField]
    bool atHome;

    /// <summary>
    /// Restored on Retreat, TeleportHome and every ReturnHome step, so damage never carries over
    /// between sorties.
    /// </summary>
    int initHitpoints = 80;
    int hitpoints = 80;

	// Use this for initialization
	void Start () {
        hitpoints = initHitpoints;
        this.flightTime = 0;
        this.startPos = transform.position;
        if (rb == null)
            rb = GetComponent<Rigidbody>();

        if (target == null) {
            if (GameObject.FindWithTag("Player") != null ) {
                this.target = GameObject.FindWithTag("Player").transform;
            } else {
                MyDebug.Log("helicopter has no target goddamnit!");
            }
        }
        HeadLights(false);

        // Flips the side offsets every 2 s; Move sets their sizes by wave and keeps their signs.
        InvokeRepeating("ChangePos", 2, 2f);
    }

    /// <summary>
    /// Parents a light instance to headLight, pushed 0.8 units forward and pitched 6 degrees down.
    /// </summary>
    void CreateHeadlights() {
        if (myLightPrefab == null || headLight == null)
            return;

        GameObject light = Instantiate(myLightPrefab);
        light.transform.position = headLight.transform.position;
        light.transform.rotation = headLight.transform.rotation;
        light.transform.parent = headLight.transform;

        light.transform.Translate(Vector3.forward * 0.8f);
        light.transform.Rotate(Vector3.right * 6 );

        light.gameObject.name = "valo_helikopteri";

	}

    void HeadLights(bool turn) {
        if (headLight == null)
            return;

        headLight.gameObject.SetActive(turn);
    }

    void FindTarget() { 
        if (GameManager.Instance.getPlayerTransform() != null) {
            this.target = GameManager.Instance.getPlayerTransform();
        } else { 
            Debug.Log("--- heli target missing ----"); 
        }
    }

    void ChangePos() {

        if (!GameManager.Instance.isHelicopterAlerted())
            return;

        if (bump)
            return;

        // The x side flips with probability 0.6, the z side with 0.5.
        if (Random.value > 0.4f)
            xOffset *= -1f;

        if (Random.value > 0.5f)
            zOffset *= -1f;
    }

    void Update () {

        if (bump)
            return;

        if (GameManager.Instance.isHelicopterAlerted()) { 
            this.atHome = false;
            
            flightTime += Time.deltaTime;
            // Retreat does not end the frame; aiming and shooting still run below.
            if (flightTime > GameManager.Instance.getHelicopterDuration()) {
                Retreat();
            }

            if (!this.target) {
                FindTarget();
                return;
            }            

            // Eases aim toward the target between the lead points Aim sets every aimRate seconds.
            aim = Vector3.Lerp(aim, target.position, Time.deltaTime * 0.82f);

            // Runs before HeliShooting, so it uses the firing value from the previous frame.
            Tilting();

            HeliShooting();
	
        } 

	}

    void Retreat() {
        flightTime = 0;
        hitpoints = initHitpoints;
        GameManager.Instance.RetreatHelicopters();
    }

    void HeliShooting() {

        if (!GameManager.Instance.isGameOver() && target != null) { 
            ShootMissile();
            ShootMinigun();
        } else {
            GameManager.Instance.HelicopterOnSight(false);
        }

    }

	/// <summary>
	/// SmoothDamp in Move uses Time.deltaTime, which inside FixedUpdate is the fixed step.
	/// </summary>
	void FixedUpdate () {
        if (bump)
            return;

        if (GameManager.Instance.isHelicopterAlerted()) {
                Move ();
        } else {
            ReturnHome();
        }
	}

    void ShootMissile() {

        if (target == null)
            return;

        Vector3 toTarget = target.position - transform.position;
        // Squared distance is compared with squared range: shootDist 10 means firing only inside
        // 10 units.
        this.dist = toTarget.sqrMagnitude;
        if (dist < shootDist * shootDist && dist > -(shootDist*shootDist))
        {
            firing = true;
        } else {
            firing = false;
        }

        if (GameManager.Instance != null) {
            GameManager.Instance.HelicopterOnSight(firing);
        }

        // Runs even when out of range, so aim is ready once the target comes in range.
        Aim();

        if (firing)
            Fire();
    }

    void ShootMinigun() {

        if (target == null)
            return;

        if (gunCtrl && firing) {
            gunCtrl.LicenseToKill(true);

            Vector3 direction = (aim - transform.position).normalized;

            // Only the direction matters, since GunControl turns it through LookRotation.
            gunCtrl.relativePos = direction;
        } else if (gunCtrl != null) {
            gunCtrl.LicenseToKill(false);
        }
    }

    void Aim() {

        if (Time.time > aimRate + lastAim) { 
            // Leads 5 units ahead of the target's facing, jittered horizontally within plus or
            // minus unsharpFactor on x and z.
            aim = this.target.position + this.target.forward*5 + new Vector3(Random.Range(-unsharpFactor, unsharpFactor),0,Random.Range(-unsharpFactor, unsharpFactor));
            lastAim = Time.time;
        }
    }

    void Fire() {

        // Missiles start only from missileWave on, and stop once missileCount is spent.
        if (GameManager.Instance.getCurrentWave() < missileWave || missileCount <= 0)
            return;

        if (Time.time > fireRate + lastShot) {

            // Spawned 2.5 units below the body, facing the helicopter's heading.
            Instantiate(missile, transform.position - Vector3.up*2.5f, transform.rotation);
            lastShot = Time.time;

            missileCount--;
            if (missileCount < 0)
                missileCount = 0;
        }
    }

    /// <summary>
    /// Resets the helicopter at once after it is destroyed, skipping the flight back that
    /// ReturnHome does.
    /// </summary>
    void TeleportHome() {

        if (atHome)
            return;

        if (GameManager.Instance != null) {
            GameManager.Instance.HelicopterOnSight(false);
        }

        this.transform.position = startPos;
        this.myVelocity = Vector3.zero;

        if (GameManager.Instance != null)
            GameManager.Instance.RetreatHelicopters();

        firing = false;
        this.flightTime = 0;
        hitpoints = initHitpoints;

        if (gunCtrl != null)
            gunCtrl.LicenseToKill(false);

        // Resetting prevPos keeps the jump home out of the next myVelocity.
        this.prevPos = transform.position;
        atHome = true;

        bump = false; // come back
    }

    void ReturnHome() {

        if (atHome)
            return;

        if (GameManager.Instance != null) {
            GameManager.Instance.HelicopterOnSight(false);
        }

        firing = false;
        hitpoints = initHitpoints;

        if (gunCtrl != null)
            gunCtrl.LicenseToKill(false);

        // Flying forward at 38 units/s while turning toward home at rate 2 makes it curve back
        // rather than turn on the spot.
        transform.Translate(Vector3.forward * Time.deltaTime * 38f);

        myVelocity = (prevPos - transform.position).normalized;
        prevPos = transform.position;

        Vector3 newDirection = startPos - transform.position;
        newDirection.y = 0;
        Quaternion newRot = Quaternion.LookRotation(newDirection);
        transform.rotation = Quaternion.Slerp(transform.rotation, newRot, 2f * Time.deltaTime);

        // Within 4 units (16 squared) counts as home, and further ReturnHome calls do nothing.
        if ( (transform.position - startPos).sqrMagnitude < 16 )
            atHome = true;
        else
            atHome = false;
    }

    void Move() {

        if (bump)
            return;

        if (target == null) {
            MyDebug.Log("helitarget missing");
            this.target = GameObject.FindWithTag("Player").transform;
        }

        // Later waves follow closer and faster; a shorter SmoothDamp time means tighter tracking.
        // The offsets keep the sides ChangePos picked.
        if (GameManager.Instance.getCurrentWave() >= 20) {
            // Sizes change but signs stay, e.g. at wave 12 an xOffset of -5.5 becomes -3.5.
            followTime = followTimes[2];
            xOffset = xzOffsets[2] * Mathf.Sign(xOffset);
            zOffset = xzOffsets[2] * Mathf.Sign(zOffset);
        } else if (GameManager.Instance.getCurrentWave() >= 10) {
            followTime = followTimes[1];
            xOffset = xzOffsets[1] * Mathf.Sign(xOffset);
            zOffset = xzOffsets[1] * Mathf.Sign(zOffset);
        } else { 
            followTime = followTimes[0];
            xOffset = xzOffsets[0] * Mathf.Sign(xOffset);
            zOffset = xzOffsets[0] * Mathf.Sign(zOffset);
        }

        // With offsets 5.5 and 5.5 this is 7 up, 5.5 to the target's left and 5.5 ahead of it.
        wantedPos = target.position + Vector3.up * height - target.transform.right * xOffset + target.transform.forward * zOffset;

        // Keep the height above ground
        RaycastHit hit;
        float groundDistance = 0;
        // The ray has no layer mask, so any collider below within 100 units counts; when too low,
        // the goal is raised by 1 unit.
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100)) {
            groundDistance = hit.distance;
            if (groundDistance < height)
                wantedPos += Vector3.up;
        }

        transform.position = Vector3.SmoothDamp(transform.position, wantedPos, ref velocity, followTime);

		// Points from the new position back to the previous one.
		myVelocity = (prevPos - transform.position).normalized;
        prevPos = transform.position;

        Vector3 newDirection = target.position - transform.position;
        newDirection.y = 0; //keep the rotation level
        Quaternion newRot = Quaternion.LookRotation(newDirection);
        transform.rotation = Quaternion.Slerp(transform.rotation, newRot, 3.4f * Time.deltaTime);

    }

    public void GotHit(int damage) {
            GotShot(damage);
    }

    public void GotShot(int damage) {

        // Hits under 40 are ignored entirely; with 80 hitpoints, two 40-point hits destroy it.
        if (damage < 40)
            return;

        hitpoints -= damage;
		
		MyDebug.Log("<color=#ff7700ff>--- Helicopter got hit by " + damage + "HP.</color> HP left: " + this.hitpoints);
		
        if (hitpoints < 1) {
            bump = true;
            if (ExplosionPooler.current != null) {
                GameObject wreckage = ExplosionPooler.current.getPoliceDebris(0); // 0 = 4-copter
                if (wreckage != null) {
                    wreckage.transform.position = transform.position;
                    wreckage.SetActive(true);
                }
            }

            TeleportHome();
        } else {  //-------- add smoke to damaged helicopters ---------
            // Each surviving hit attaches another pooled smoke effect that follows the helicopter.
            GameObject smoke = ExplosionPooler.current.getFire(1);
            if (smoke != null) {
                smoke.transform.position = transform.position;
				smoke.transform.parent = transform;
                smoke.SetActive(true);
            }
        
        } 

    }

    /// <summary>
    /// Pitches only the mesh, toward 26 degrees while firing and back to level otherwise.
    /// </summary>
    public void Tilting() {

        if (firing)
            tilttaus = 1.0f;
        else 
            tilttaus = 0f;

        float tilt = tilttaus * tiltAngle; 
        Quaternion newRot = Quaternion.Euler(tilt, 0f, 0f);
        if (myMesh != null) {
            myMesh.localRotation = Quaternion.Slerp(myMesh.localRotation, newRot, Time.deltaTime * tiltSpeed);
        }

    }
}
