using UnityEngine;

/// <summary>
/// Aims and fires for NPC gunners, helpers and the helicopter turret: with LicenseToKill(true),
/// or while Shooting or NPCStatic aim it (aimX over the threshold). Otherwise it is idle.
/// </summary>
public class GunControl : MonoBehaviour {

    public int gunType; // 0 - 5

    private bool firing;

    //----------- NPC ---------

    public Renderer[] shooterMeshes; // hide this gun when dead

    public float aimX;
    [HideInInspector]
    public float aimY;
    [HideInInspector]
	public Vector3 relativePos;

    private float lastShot = 0.0f;
    public bool helicopter;
    public bool helper;

    public bool manualFireRate;// ignore the ones in GameManager

    //------------ Gun Heating and Cooling ------------

    [SerializeField]
    private bool coolingDown;
    public bool canOverheat = false;
    private float treshold = 0.5f;
    private float minTemperature = 0.72f;
    public float maxTemperature = 2.0f;
	[SerializeField]
	private float gunTemperature = 2.0f;
    private float overheatingSpeed = 1.9f;
    private float coolingSpeed = 0.8f;

    /// <summary>
    /// Shots fire only after fireRate seconds have passed since lastShot, so a smaller value means
    /// faster fire.
    /// </summary>
    public float fireRate = 0.25f; // 0.2 MUST be over the bullet lifetime on the bullet prefab
    public float maxFireRate = 0.1f;
    bool cancelShooting;

    public float shootDistance = 10.0f;
    public float unsharpUpDown = 0.05f;
    public float unsharpLeftRight = 0.06f;
    public LayerMask mask = -1;
	public LayerMask rayMask = -1;
    float leftRightRecoil;

    Vector3 fwd = Vector3.forward;

    private float startWidth = 0.5f;
    private float endWidth = 0.35f;
    float lineDuration;

    // Code-controlled shooting
    Vector3 bulletStartPoint = Vector3.zero;
    Vector3 bulletEndPoint = Vector3.zero;


    private bool licenseToKill; // used in Helicopter to turn minigun on and off

    void Start () {
        this.bulletStartPoint = transform.position + Vector3.up;
        this.bulletEndPoint = transform.position;
        cancelShooting = false;
    }
	
	void Update () {
        NPCSettings();

        // With a license, or while Shooting or NPCStatic aim it (aimX over treshold), the gun aims
        // and fires; otherwise, and once the game is over, it is hidden and only cools.
        if (!GameManager.Instance.isGameOver() && (licenseToKill || aimX > treshold)) {

            if (shooterMeshes.Length > 0) {
                foreach (Renderer shooter in shooterMeshes) {
                    shooter.enabled = true;
                }
            }

        Aim();

        if (!coolingDown) {
            Shoot();
        } else {
            if (canOverheat)
                GunHeating(false);
        }

        } else { 
            if (shooterMeshes.Length > 0) {
                foreach (Renderer shooter in shooterMeshes) {
                    shooter.enabled = false;
                }
            }
            if (canOverheat)
                GunHeating(false);
        }

    }

    void NPCSettings() { 

        // ignore these on soldier helpers and player

        if (!licenseToKill || (!manualFireRate && GameManager.Instance.getCurrentWave() <= 1)) {
            return;
        }
        
        // change the fireRate by the level of the police squad
        if (!manualFireRate) {
            this.fireRate = GameManager.Instance.getNPCFireRate();
            // maxFireRate is a lower bound on the interval, so it is the fastest rate allowed.
            if (fireRate < maxFireRate)
                fireRate = maxFireRate;
        } 

        // Shooting helicopter has a faster fireRate
        if (helicopter) {
            // Overrides the wave rate and the clamp above, even when manualFireRate is set.
            fireRate = GameManager.Instance.getHelicopterFireRate();
        }
    }


    void Aim() {

        // Civilians update the position by themselves in their scripts

        // update from the gunControl script
        if (!helicopter && !helper) {
			relativePos = GameManager.Instance.getPlayerCurrentPos() - transform.position;

        } else if (helper) {
            AimClosestEnemy(); // only helpers use this
        }

		// LookRotation with a zero vector is undefined, and a helper with no enemy sets zero, so
		// it keeps its last rotation.
		if (relativePos != Vector3.zero) {
			Quaternion newRot = Quaternion.LookRotation(relativePos, Vector3.up);

            if (helicopter)
                transform.rotation = Quaternion.Slerp(transform.rotation, newRot, Time.deltaTime * 5 );
			else {
				transform.rotation = newRot;

				// if the surface mesh is rotated, rotate this too
                Quaternion rot = Quaternion.FromToRotation(transform.up, transform.parent.transform.up);
				transform.rotation = rot * transform.rotation;
			}
		}
    }


    void AimClosestEnemy() {

        Transform closest = null;
        // Uses the first overlap, not the nearest; with nothing in range the helper stops firing.
        Collider[] cols = Physics.OverlapSphere(transform.position, shootDistance, mask, QueryTriggerInteraction.Collide);
        if (cols.Length > 0) {
            closest = cols[0].transform;
        }

        // now the relativePos shows there
        if (closest != null) {
			relativePos = closest.position - transform.position;
        } else {
            relativePos = Vector3.zero;
        }

        if (closest == null) {
            cancelShooting = true;
        } else {
            cancelShooting = false;
        }

    }

    /// <summary>
    /// Heat rises only while firing and not cooling down; overshooting maxTemperature starts a
    /// cooldown that lasts until the temperature reaches 0.
    /// </summary>
    void GunHeating(bool raiseTemperature) {

        if (raiseTemperature) {
            if (!coolingDown) {
                gunTemperature += Time.deltaTime * overheatingSpeed;
            }
        }

        if (gunTemperature > maxTemperature) {
            gunTemperature = maxTemperature;
            coolingDown = true;
        }

        if (gunTemperature > 0) {
            if (!raiseTemperature)
                gunTemperature -= Time.deltaTime*coolingSpeed;
        } else {
            gunTemperature = 0;
            coolingDown = false;
        }

    }

    void Shoot() {

        if (cancelShooting)
            return;

        firing = false;

        if (canOverheat) {   // only the player gun overheats

            if (coolingDown)
                return;

            GunHeating(true);

            // Trigger warm-up: for example, from 0 at speed 1.9 it takes about 0.38 s to reach
            // 0.72 before the first shot.
            if (gunTemperature < minTemperature)
                return;

        }

        // Heating happens every frame the trigger is held, independent of this rate gate.
        if (Time.time > fireRate + lastShot) {

            firing = true; // for player

            GunShaking();

                // turret's bullet launch offset
                if (helicopter) { 
                    // Helicopter shots spawn below the turret; others spawn one unit above.
                    bulletStartPoint = transform.position - Vector3.up;
                } else { 
                    bulletStartPoint = transform.position + Vector3.up;
                }

            GameObject newBullet = null;
            if (helper) {
                if (BulletPooler.current != null) {
                    newBullet = BulletPooler.current.getBullet(this.gunType);
                    if (newBullet != null) {
                        newBullet.transform.position = bulletStartPoint;
                        // fwd is set by GunShaking just above, so each shot gets fresh random
                        // spread.
                        newBullet.transform.rotation = Quaternion.LookRotation(fwd);

                        if (newBullet.GetComponent<BulletCS>() != null)
                            newBullet.GetComponent<BulletCS>().SetOrigin(bulletStartPoint);
                     }
                }
            } else {
                newBullet = Instantiate(GameManager.Instance.getEnemyBullet(this.gunType));
                if (helicopter)
                    newBullet.name = "heliBulletProjectile";
                else
                    newBullet.name = "enemyBulletProjectile";
                newBullet.transform.position = bulletStartPoint;
                newBullet.transform.rotation = Quaternion.LookRotation(fwd);

                // Lets the bullet ignore its shooter's hierarchy, as ExplosionDamage does with
                // myMaster.
                if (newBullet.GetComponent<IgnoreMaster>() != null)
                    newBullet.GetComponent<IgnoreMaster>().SetMaster(this.transform.root);
            }

            if (newBullet != null)
                newBullet.SetActive(true);

            lastShot = Time.time;

        }

    }

    // Purely for debugging purposes, to see where the shot goes before shooting
    Vector3 getRaycastPoint() {
        Vector3 rayEnd = transform.position + transform.forward * shootDistance;

        RaycastHit hit;

        if (Physics.Raycast(transform.position, fwd, out hit, shootDistance, mask)) {
                rayEnd = hit.point;
        }
		
		return rayEnd;
    }

    void GunShaking() {

        fwd = transform.forward;

        // Vertical spread only lifts the shot; horizontal spread is symmetric.
        fwd += Vector3.up * Random.Range(0f, unsharpUpDown);
        leftRightRecoil = Random.Range(-unsharpLeftRight, unsharpLeftRight);
        fwd += transform.right * leftRightRecoil;

    }

    public void LicenseToKill(bool status) {
        this.licenseToKill = status;
    }

}
