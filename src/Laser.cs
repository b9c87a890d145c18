/*
 * A projectile that resets its position, rotation, scale and velocity every time it is enabled and
 * then launches itself with an impulse, so one instance can be reused by toggling it active. While
 * active, it grows toward endScale, cycles its material colour between two flame colours, and
 * deactivates itself (or myRoot) after delay seconds. On trigger contact it ignores its master's
 * hierarchy. It spawns concrete debris on default-layer hits when so configured, and for layers in
 * mask it places a damage object at the bottom centre of the hit collider. isDone blocks further
 * hits until the next disable and enable.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
    public bool isEnemy;
    public int damageType;
    public Transform myRoot;
    /// <summary>
    /// ~0 sets every bit, so by default every layer passes the bit test in OnTriggerEnter.
    /// </summary>
    public LayerMask mask = ~0;
    public Rigidbody rb;
    public float force = 100f;
    public float upDir;
    public float yFix;
    public float delay = 3.8f;
    private float birthTime;
    private bool isDone;
    public bool doDebug = false;
    public bool removeOnCollision;
    public bool collideDefaultLayer;
    public Renderer myRend;
    public BoxCollider myCol;
    //flame shoter
    public Color flameFrom = Color.red;
    public Color flameTo = Color.yellow;
    private Color lerpedColor = Color.white;

    public float endScale = 1.5f;
    public int startingZ;
    public float scalingSpeed = 5f;
    public bool doScale = true;
    public bool doColorize = true;
    public bool zeroRotation = true;
    private float colorTime;

    private bool removed;
    public bool noDamage;

    private Transform myMaster;

    /// <summary>
    /// Colliders whose root transform equals newMaster are then ignored; pass a non-null transform,
    /// since its name is logged.
    /// </summary>
    public void SetMaster(Transform newMaster)
    {
        myMaster = newMaster;
        MyDebug.Log("master set: " + myMaster.gameObject.name);
    }
    private void OnEnable()
    {
      
        // Resets to the parent's local origin, offset by startingZ along local forward; for
        // example, startingZ 2 gives local (0,0,2).
        transform.localPosition = Vector3.zero + Vector3.forward * this.startingZ;

        if (this.zeroRotation)
        {
            transform.localRotation = Quaternion.identity;
        }
        
        if (doScale)
        {
            transform.localScale = Vector3.one;
        }
        birthTime = Time.time;
        if (yFix != 0)
        {
            // Translate defaults to self space, so yFix moves along the projectile's own up axis
            // after the rotation reset.
            transform.Translate(Vector3.up * yFix);
        }
        // Clears leftover motion from the previous activation before the new impulse is added.
        ZeroVelocity();
        if (rb && force != 0)
        {
            Vector3 forceDir;
            // upDir adds a world-up component; for example, forward (0,0,1), upDir 0.5 and force
            // 100 give an impulse of (0,50,100).
            forceDir = transform.forward + Vector3.up * upDir;
            rb.AddForce(forceDir * force, ForceMode.Impulse);
        }
        removed = false;
        isDone = false;
        if (myCol)
        {
            //collider fix
            myCol.enabled = false;
            myCol.enabled = true;
        }
    }
    private void Update()
    {
        if (doScale)
        {
            Scale();
        }
        if (doColorize)
        {
            colorTime = Time.time - birthTime;//pingpong depends on time
            // PingPong of colorTime*2 over length 1 rises 0→1 in 0.5 s and falls back, so the
            // colour cycles once per second; at 0.25 s it is halfway between the two colours.
            lerpedColor = Color.Lerp(flameFrom, flameTo, Mathf.PingPong(colorTime * 2f, 1f));
            if (myRend)
            {
                myRend.material.color = lerpedColor;
            }
        }
        if (!removed)
        {
            // The removed flag keeps Remove from running again on later frames.
            if (Time.time > birthTime + delay)
            {
                Remove();
            }
        }
    }

    private void Scale()
    {
        Vector3 endScaleVector = Vector3.one * endScale;
        // Steps by at most deltaTime*scalingSpeed per frame; from scale 1 to 1.5 at speed 5 this
        // takes 0.1 s.
        transform.localScale = Vector3.MoveTowards(transform.localScale, endScaleVector, Time.deltaTime * scalingSpeed);
    }

    private void DealDamage(Vector3 pos)
    {
        // Set first, so later triggers in this activation are ignored even when the projectile
        // keeps flying.
        isDone = true;
        if (!this.noDamage && BulletPooler.current != null)
        {
            if (doDebug)
            {
                MyDebug.Log("dealing damage");
            }
            if (this.isEnemy)
            {
                // Enemy shots instantiate a new copy of the GameManager's enemy damage object,
                // while player shots take one from BulletPooler by damageType.
                GameObject thisDamage = Instantiate(GameManager.Instance.getEnemyDamage());
                if (thisDamage != null)
                {
                    thisDamage.name = "enemyDAMAGE";
                    thisDamage.transform.position = pos;
                    thisDamage.SetActive(true);
                }
                else
                {
                    if (doDebug)
                    {
                        Debug.Log("error getting damage from pool");
                    }
                }
            }
            else
            {
                GameObject thisDamage = BulletPooler.current.getPDamage(this.damageType);
                if (thisDamage != null)
                {
                    thisDamage.transform.position = pos;
                    thisDamage.SetActive(true);
                }
                else
                {
                    if (doDebug)
                    {
                        Debug.Log("error getting damage from pool");
                    }
                }
            }
        }

        // Without removeOnCollision the projectile keeps moving but deals no more damage until it
        // is re-enabled.
        if (removeOnCollision)
        {
            Remove();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (this.isDone)
        {
            return;
        }
        //if it's our master, ignore
        if (this.myMaster!=null && other.transform.root == this.myMaster)
        {
            return;
        }
        if (collideDefaultLayer && removeOnCollision && other.gameObject.layer==0)
        { 
            if (doDebug)
            {
                MyDebug.Log("projectile hit: " + other.gameObject.name);
            }
            isDone = true;
            GameObject thisDebris = ExplosionPooler.current.getConcreteDebris(0);
            if (thisDebris != null)
            {
                thisDebris.transform.position = this.transform.position;
                thisDebris.SetActive(true);
            }
            Remove();
        }
        // Bit test of the layer against mask; for example, layer 8 gives 1<<8 = 256, which must be
        // set in mask.
        if (((1 << other.gameObject.layer) & mask) != 0)
        {
            if (doDebug)
            {
                MyDebug.Log("Laser Rifle TRIGGER hit with " + other.gameObject.name);
            }
            // Centre minus the vertical extent is the bottom centre of the bounds; for example,
            // centre y 2 and extent y 1 give y 1.
            this.DealDamage(other.bounds.center - Vector3.up * other.bounds.extents.y);
        }

    }

    private void Remove()
    {
        // Deactivating the GameObject triggers OnDisable, which prepares the projectile for its
        // next enable.
        removed = true;
        isDone = true;
        if (myRoot != null)
        {
            myRoot.gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }

    }

    private void OnDisable()
    {
        ZeroVelocity();
        // Clears isDone so the next activation can hit again.
        isDone = false;
    }

    private void ZeroVelocity()
    {
        if (rb != null)
        {
            rb.isKinematic = true; rb.isKinematic = false;
        }
    }
}
