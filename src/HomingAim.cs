/*
 * Runs once per instance in Awake. It box-casts forward from just below the object and, if the
 * cast hits a breakable, civilian, obstacle, enemy or layer-12 object, passes that object's
 * position to the grenade as a homing target.
 */
using UnityEngine;

public class HomingAim : MonoBehaviour {

    public Grenade myGrenade;
    private bool bulletHit;
    public LayerMask mask = -1;
    private int shootDistance = 200;

    public float boxWidth = 0.2f;
    public float boxHeight = 0.5f;
    private float boxDepth = 0.05f;

    private Vector3 targetPos = Vector3.zero;

    void Awake()
    {
        // Aiming is skipped when GamepadManager exists but reports no device. It still runs when
        // GamepadManager is absent.
        if (GamepadManager.Instance != null && GamepadManager.Instance.getDeviceCount() < 1)
            return;

        // Aiming is also skipped while the left mouse button is held, when there is no grenade, or
        // when GameManager reports a mouse hit.
        if (Input.GetMouseButton(0) || myGrenade == null || GameManager.Instance.getMouseHit())
        {
            return;
        }

        BoxcastShoot();
        if (bulletHit)
        {
            myGrenade.setHoming(targetPos);
        }
	}

    private void BoxcastShoot()
    {
        Vector3 direction = transform.forward;
        // The cast starts one unit below the object and reaches 200 units forward.
        Vector3 origin = transform.position - Vector3.up;
        Vector3 rangeTarget = origin + direction * shootDistance;
        
        RaycastHit hit;
        // The box uses these half extents, has no rotation and only tests layers in mask.
        if (Physics.BoxCast(origin, new Vector3(boxWidth, boxHeight, boxDepth), direction, out hit, Quaternion.identity, shootDistance, mask))
        {
            // Each tag is checked on both the hit collider and its root, so a match on either one
            // counts.
            if (hit.collider.transform.root.gameObject.tag == "Breakable" || hit.collider.gameObject.tag == "Breakable"
                || hit.collider.transform.root.gameObject.tag == "Civilian" || hit.collider.gameObject.tag == "Civilian"
                || hit.collider.transform.root.gameObject.tag == "Obstacle" || hit.collider.gameObject.tag == "Obstacle"
                || hit.collider.transform.root.gameObject.layer == 12 || hit.collider.gameObject.layer == 12
                || hit.collider.transform.root.gameObject.tag == "Enemy" || hit.collider.gameObject.tag == "Enemy")
            {
                MyDebug.Log("Homing aim finds: \"" + hit.collider.transform.root.gameObject.name + "\". ");
                bulletHit = true;
                // The target is the centre of the hit collider's transform, not the point of
                // contact.
                targetPos = hit.collider.transform.position;
            }
        }
    }
}
