/*
 * A ground-hugging projectile that crawls along surfaces and explodes once per activation.
 * OnEnable resets its state, can launch it with an impulse, and arms a fuse that calls Explode
 * after delay. Each frame, Update speeds it up and snaps it onto the ground found by a downward
 * raycast, tilting it to match the surface. After triggerDelay it becomes ready and explodes when
 * a collider from collisionMask comes within 3.5 units. Explode detaches the trail, spawns a
 * pooled damage object or the prefab, then deactivates the root; Awake's saved trail transform
 * lets a reused instance start over.
 */
using UnityEngine;

public class LazyBoy : MonoBehaviour
{
    public GameObject myRoot;
    public LayerMask mask= -1;
    public LayerMask collisionMask = -1;
    public GameObject explosionPrefab;
    float minMagnitude = 2f;   
    public int pooledExplo=4;
    public bool manageParticle=true;

    public ParticleSystem particleChild;
    Vector3 homingPos = Vector3.zero;
    public Rigidbody rb;
    public float force = 100f;
    public float upDir;

    public float yOffset=1f;

    float speed = 10f;
    float crawlingSpeed = 7f;
    public float delay = 3.8f;
    float maxSpeed = 21f;
    Quaternion wantedRot = Quaternion.identity;

    /// <summary>
    /// Ground found more than this many units above the current position counts as a wall, and the
    /// projectile explodes.
    /// </summary>
    float maxStep = 1f;
    float birthTime;
    public float triggerDelay;
    float readyTime;
    bool imReady;
    bool isDone;

    public bool doDebug;
    bool homing;
    // The trail's place and rate, put back on reuse after an explosion detached it.
    Transform particleParent;
    Vector3 particlePos;
    Quaternion particleRot;
    float particleRate;

    private void Awake()
    {
        if (particleChild != null)
        {
            particleParent = particleChild.transform.parent;
            particlePos = particleChild.transform.localPosition;
            particleRot = particleChild.transform.localRotation;
            // Only the rate's constantMax is stored, and OnEnable reapplies it through
            // SetEmissionRate.
            particleRate = particleChild.emission.rate.constantMax;
        }
    }

    private void OnEnable()
    {
        if (particleChild != null)
        {
            // Explode unparents the trail so it can linger in the world, so it must be reattached
            // here before the object is reused.
            particleChild.transform.parent = particleParent;
            particleChild.transform.localPosition = particlePos;
            particleChild.transform.localRotation = particleRot;
            particleChild.SetEmissionRate(particleRate);
        }
        // Clearing isDone lets a reused instance explode again.
        isDone = false;
        birthTime = Time.time;
        readyTime = birthTime + triggerDelay;
        imReady = false;
        // The projectile always starts at crawling speed, and Update eases it toward maxSpeed.
        speed = crawlingSpeed;
        if (force!=0f) { 
        // For example, a horizontal forward of (0,0,1) with upDir 0.5 gives (0,0.5,1), which is
        // scaled by force as an impulse.
        Vector3 forcedir = transform.forward + Vector3.up * upDir;
            rb.AddForce(forcedir*force, ForceMode.Impulse);
        }

        // An immediate ground check sets useGravity and the snapped position before the first
        // Update.
        InvestigateGround();
        if (particleChild && manageParticle) { 
        particleChild.Stop();
            // imReady is only set by TriggerReady, so without a trail or with manageParticle off,
            // proximity checks never run and only the fuse or a wall ends it.
            Invoke("TriggerReady", triggerDelay);

        }
        // The fuse always fires, and isDone stops a second explosion if proximity or a wall came
        // first.
        Invoke("Explode", delay);
    }

    public void setHoming(Vector3 targetPos) { 
        homing = true;
        homingPos = targetPos;
        transform.rotation = Quaternion.LookRotation(transform.forward + Vector3.up);
        rb.isKinematic = true;
        rb.isKinematic = false;  
    }
    // Update is called once per frame
    void Update()
    {
        // The lerp factor is 0.5·deltaTime, so at 60 fps the first frame moves speed from 7 to
        // about 7.12 (1/120 of the gap of 14).
        speed = Mathf.Lerp(speed, maxSpeed, Time.deltaTime*.5f);
        
        // Velocity is driven directly only while grounded, because InvestigateGround turns gravity
        // off on a hit; in the air, physics moves it.
        if (!rb.useGravity) { 
        rb.velocity = transform.forward * speed;
        }
        InvestigateGround();
        transform.rotation = Quaternion.Lerp(transform.rotation, wantedRot, Time.deltaTime*8f);
        if (imReady) { 
        InvestigateSurroundings(3.5f);
        }


    }

    private void InvestigateGround()
    {
        // Starting 10 units up catches ground slightly above the projectile, and the 100-unit ray
        // reaches ground up to 90 units below.
        Vector3 origin = transform.position + (Vector3.up * 10f);
        if(Physics.Raycast(origin, (-Vector3.up), out RaycastHit hit, 100f, mask))
        {
            rb.useGravity = false;
            // With maxStep 1, ground 0.4 above is a step and the projectile snaps onto it, while
            // 1.5 above makes it explode; ground below always gives a negative difference, so it
            // snaps down.
            if (hit.point.y - transform.position.y < maxStep)
            {
                transform.position = hit.point + Vector3.up * yOffset;
                // This turns the current up onto the surface normal and keeps the heading; Update
                // eases toward it instead of setting it.
                wantedRot = Quaternion.FromToRotation(transform.up, hit.normal) * transform.rotation;
            }
            else
            {
                Explode();
            }
        }
        else
        {
            rb.useGravity = true;
            // When no ground is found, it falls under gravity and loses its built-up speed.
            speed = crawlingSpeed;
        }
    }

   void TriggerReady() { 
        imReady = true;
        particleChild.Play();
    }

    private void Explode()
    {
        if (isDone)
        {
            return;
        }
        isDone = true;

        if (particleChild != null) { 
        // The detached trail stops emitting but stays in the world while the root is deactivated.
        particleChild.transform.parent= null;
            particleChild.SetEmissionRate(0f);
            particleChild.Stop();

        }

            // A pooled damage object is used when a pooler exists; the prefab is only the fallback
            // when there is none, and an empty pool spawns nothing.
            if (BulletPooler.current != null)
                {
                GameObject punch = BulletPooler.current.getPDamage(pooledExplo);
                if (punch != null)
                {
                    punch.transform.position = transform.position;
                    punch.transform.rotation = Quaternion.identity;
                    punch.SetActive(true);
                }
                else { MyDebug.Log("error getting damage obj from pool"); }
            }
        else
        { 
            if (explosionPrefab != null)
            {
                Instantiate(explosionPrefab, transform.position, Quaternion.identity);
            }
        }

        if (myRoot != null)
        {
            // Deactivating myRoot hides the whole hierarchy rather than just this object.
            myRoot.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void InvestigateSurroundings(float radius)
    {
        
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius, collisionMask);
        // Any overlap after readyTime explodes it, and isDone ends the loop after the first one;
        // CancelInvoke drops the pending fuse and TriggerReady.
        for (int i = 0; i < hitColliders.Length && !isDone && Time.time > readyTime; i++)
        {
            
            CancelInvoke();
            Explode();
        }
    }
}
