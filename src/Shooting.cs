/*
 * Points an enemy's GunControl at the player. The target is the Player-tagged object, looked up
 * again each frame until one exists. The gun stays idle while the walker sleeps; raiders start
 * asleep and wake when GameManager's raider status is on, cops when a chase is on. Once awake, Aim
 * checks the squared distance each frame, and Update turns that flag into full aim and a
 * normalized direction, or zero aim.
 */
using UnityEngine;

public class Shooting : MonoBehaviour
{
    public bool onShootingRange;
    public GunControl gunCtrl;

    public Transform target;

    Vector3 dirToTarget = Vector3.forward;
    public float shootDistance = 10f;
    public bool sleeping;

    public WalkerType walkerType;

    public void Awake()
    {
        switch (walkerType)
        {
            // Cops keep whatever sleeping value the inspector set; only raiders are forced asleep.
            case WalkerType.Cop:
                break;
            case WalkerType.Raider:
                sleeping = true;
                break;
            default:
                break;
        }
    }

    void Start()
    {
        if (!target)
        {
            if (GameObject.FindWithTag("Player") != null)
            {
                target = GameObject.FindWithTag("Player").transform;
            }
            else
            {
                MyDebug.Log("--- no player found ----");
            }
        }
    }

    void Update()
    {
        // Without a gun nothing runs, not even the wake-up check.
        if (!gunCtrl || GameManager.Instance.isGameOver())
        {
            return;
        }

        WakeUp();

        if (sleeping)
        {
            return;
        }

        // The flag comes from the previous frame's Aim, so range changes take effect one frame
        // late; a target destroyed since then is not aimed at.
        if (onShootingRange && target)
        {
            gunCtrl.aimX = 1f;
            gunCtrl.aimY = 1f;

            dirToTarget = (target.position - transform.position).normalized;
            gunCtrl.relativePos = dirToTarget;
        }
        else
        {
            gunCtrl.aimX = 0f;
            gunCtrl.aimY = 0f;
        }
        if (target)
        {
            Aim();
        }
        else if (GameObject.FindWithTag("Player") != null)
        {
            target = GameObject.FindWithTag("Player").transform;
        }
    }

    public void WakeUp()
    {
        // Returns right away when the walker is already awake, so each wake condition is only
        // checked while sleeping.
        if (!enabled || GameManager.Instance.isGameOver() || !sleeping)
        {
            return;
        }

        switch (walkerType)
        {
            case WalkerType.Cop:
                if (GameManager.Instance.getChaseStatus()) //cops will wake up when chase on
                {
                    sleeping = false;
                }
                break;
            case WalkerType.Raider:
                if (GameManager.Instance.getRaidersStatus()) //raiders will WakeUp when the chime rings
                {
                    sleeping = false;
                }
                break;
            default:
                break;
        }
    } 

    public void Aim()
    {
        Vector3 toTarget = target.position - transform.position;
        float sqrDistance = toTarget.sqrMagnitude;

        // Squared values avoid a square root: with shootDistance 10 the limit is 100, so a target
        // 8 away (64) is in range and one 11 away (121) is not.
        if (sqrDistance <= Mathf.Pow(shootDistance, 2))
        {
            onShootingRange = true;
        }
        else
        {
            onShootingRange = false;
        }
    }

    public enum WalkerType
    {
        Cop,
        Raider
    }

}
