/*
 * Applies one area blast each time the object is enabled if pooled, or once at Start otherwise.
 * Explode first re-enables the paired myOther and, from upgrade or wave data, sets damage and
 * sometimes force. It then moves the blast centre, optionally snaps it to the ground, and finds
 * colliders in radius. Each collider that isn't filtered out gets Osuma.Hit on its own object or
 * its root, and, when useForce is set, an explosion impulse on a Rigidbody.
 */
using UnityEngine;
using System;

public class ExplosionDamage : MonoBehaviour {

    public float radius= 5f;
    public float power = 10f;
    public LayerMask mask = -1;

    public int damage = 1;
    /// <summary>
    /// Base damage captured in Awake, so ApplyFirepowerSkill adds the bonus to the original value
    /// on every reuse instead of stacking; e.g. base 1 with 3 points stays 4 on each explosion.
    /// </summary>
    private int initDamage = 1;

    // Display impact area
    public bool debugDraw;
    public float heightOffset = -0.1f;

    public bool pooled; // modify this when the projectile is instantiated from the prefab
    public bool flammable;
    public bool firepowerSkilled; // player's bullets
    public bool itemSkilled; // player's bullets
    public bool enemySkilled; // enemy bullets

    public ExplosionDamage myOther; // disable other missile when this one hits

    public bool randomDamage; // do 0 damage randomly
    public bool useForce; // to move rag dolls
    public bool alignToGround; // align rocket to ground if target is on the ground (useful for missiles)
    public int extraDamagePerSkillPoint = 1;

    // Enemy lvl skill determines damage
    public int[] enemyDamagePerWave = {3, 3, 4, 5,  5, 5, 6, 6, 6, 7,  7, 7, 8, 8, 8, 9,  9, 9, 9, 10,  10, 10, 10, 10, 11,  11, 12, 12, 12, 13,  13, 14, 14, 15,  15, 16};

    public LayerMask groundMask = -1;

    public Transform myMaster; // the one who fired

    public void SetMaster(Transform newMaster) {
        this.myMaster = newMaster;
    }

    /// <summary>
    /// Pooled instances are reactivated rather than recreated, and Start runs only once per object,
    /// so they explode here on every activation.
    /// </summary>
    void OnEnable() {
        if (!pooled)
            return;
        Explode();
    }

    /// <summary>
    /// Awake runs before the first OnEnable, so initDamage is set before the first pooled explosion
    /// reads it.
    /// </summary>
    void Awake() {
        initDamage = this.damage;
    }

    void Start () {
        if (pooled)
            return;
        Explode();
    }

    void Explode() {

        // Re-enabled at the start of each blast; the loop disables it again once any collider
        // passes the layer and master filters.
        if (this.myOther != null)
            this.myOther.gameObject.SetActive(true);

        // rockets put more damage with extra power
        if (itemSkilled && UpgradeManager.Instance != null) {
            if (UpgradeManager.Instance.getPowerBullets()) {
                this.useForce = true;
                // Force scales with damage, e.g. damage 3 gives 2100 and damage 8 gives 5600,
                // clamped to 5000; useForce and power stay set on this component afterwards.
                this.power = this.damage * 700;
                if (power > 5000)
                    power = 5000;
            } 
        } 

        // When both flags are set only the firepower bonus applies; either branch overwrites
        // damage.
        if (firepowerSkilled && UpgradeManager.Instance != null) {
            ApplyFirepowerSkill();
        } else if (enemySkilled && GameManager.Instance != null) {
            ApplyEnemySkill();
        }

        if (GameManager.Instance != null && GameManager.Instance.isGameOver())
            return;

        // The default -0.1 sinks the centre slightly; AlignToGround then recomputes the position
        // as ground point plus the same offset.
        transform.position += Vector3.up * heightOffset;

        if (alignToGround)
            AlignToGround();

        if (debugDraw)
            DebugDrawImpactArea();

        if (randomDamage) {
            // Random.value lies in [0, 1], so about half the blasts do nothing at all, force
            // included.
            if (UnityEngine.Random.value < 0.5f)
                return;
        }

        // An enemy wave outside the damage table yields 0 here, which also skips forces.
        if (damage <= 0)
            return;

        Vector3 explosionPos = transform.position;

        // check surrounding areas
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius, mask);
        foreach (Collider hit in colliders) {

            // hit layer 14 = playerbullets
            if (hit.gameObject.layer == 14)
                continue;

            // Don't hit my master
            if (myMaster != null) { 
                // Checking the root as well excludes every child collider of the shooter.
                if (hit.transform == myMaster)
                    continue;
                if (hit.transform.root == myMaster)
                    continue;
            }

            if (myMaster && debugDraw)
                MyDebug.Log("luoti osui " + hit.transform.root.gameObject.name + " luodin master: " + myMaster.gameObject.name);            

            // Hit the other immediately
            if (myOther != null)
                myOther.gameObject.SetActive(false);

            // Damage
            if (hit.gameObject.tag == "Enemy" || hit.gameObject.tag == "Obstacle" || hit.gameObject.layer == 12 || hit.gameObject.tag == "Civilian") {
                // The collider's own tag or layer is tried first; only the else branch matches
                // "Player", so players are damaged through their root object.
                if (hit.gameObject.GetComponent<Osuma>())
                    hit.gameObject.GetComponent<Osuma>().Hit(damage, true, flammable);
            } else if (hit.transform.root.gameObject.tag == "Player" || hit.transform.root.gameObject.tag == "Enemy" || hit.transform.root.gameObject.tag == "Obstacle" || hit.transform.root.gameObject.layer == 12 || hit.transform.root.gameObject.tag == "Civilian") {
                if (hit.transform.root.gameObject.GetComponent<Osuma>())
                    hit.transform.root.gameObject.GetComponent<Osuma>().Hit(damage, true, flammable);
            }

            // move ragdolls
            if (useForce) { 
                // AddExplosionForce treats this as lowering the blast point by 4 units, which
                // lifts bodies upward.
                float upForce = 4f;

                Rigidbody rb = null;
                // A Rigidbody on the root is preferred over one on the collider's own object.
                if (hit.transform.root.gameObject.GetComponent<Rigidbody>()) { 
                    rb = hit.transform.root.gameObject.GetComponent<Rigidbody>();
                } else if (hit.transform.gameObject.GetComponent<Rigidbody>()) {
                    rb = hit.transform.gameObject.GetComponent<Rigidbody>();
                }

                if (rb) {
                    // DontRequireReceiver lets targets without an Unground method take the impulse
                    // without error.
                    hit.transform.root.gameObject.SendMessage("Unground", SendMessageOptions.DontRequireReceiver);
                    rb.AddExplosionForce(power, explosionPos, radius, upForce, ForceMode.Impulse);
                }
            }
        }        
    }

    /// <summary>
    /// Damage comes from the wave index: wave 4 gives 5, while a negative wave or one past the
    /// 36-entry table gives 0.
    /// </summary>
    void ApplyEnemySkill() {
        int currentWave = GameManager.Instance.getCurrentWave();
        int newDamage = 0;
        if (currentWave >= 0 && currentWave < enemyDamagePerWave.Length)
            newDamage = enemyDamagePerWave[currentWave];
        this.damage = newDamage;
    }

    void ApplyFirepowerSkill() {
        // Negative points are treated as 0, e.g. initDamage 2 with 3 points at 1 per point gives
        // 5.
        int skillPoints = UpgradeManager.Instance.getExtraFP();
        if (skillPoints < 0)
            skillPoints = 0;
        skillPoints *= extraDamagePerSkillPoint;
        this.damage = initDamage + skillPoints;
    }

    void AlignToGround() {
        RaycastHit hit;
        // The ray starts 5 units up and reaches 10 down, so ground within 5 units above or below
        // is found; on a miss the position is left as it was.
        if (Physics.Raycast(transform.position + Vector3.up*5, -Vector3.up, out hit, 10, groundMask)) {
            transform.position = hit.point + Vector3.up * heightOffset;
        }
    }

    void DebugDrawImpactArea() {
        // The sphere's diameter is twice the radius, matching the overlap test, and its collider
        // is disabled so it can't take part in physics.
        GameObject debugger = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        if (debugger.GetComponent<Collider>() != null)
            debugger.GetComponent<Collider>().enabled = false;
        debugger.transform.position = transform.position;
        debugger.transform.localScale = Vector3.one * radius * 2;
    }

}
