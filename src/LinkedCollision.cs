/*
 * Keeps a linked rigidbody frozen, kinematic and without gravity, until this object first collides
 * with something that is neither on layer 15 nor the linked body itself. It then releases the body
 * to physics once.
 */
using UnityEngine;

public class LinkedCollision : MonoBehaviour
{
    public Rigidbody linkedRB;
    public bool collided;

    // Use this for initialization
    void Start()
    {
        if (linkedRB == null) { return; }
        linkedRB.isKinematic = true;
        linkedRB.useGravity = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collided || linkedRB == null) { return; }
        if (collision.gameObject.layer != 15 && collision.gameObject != linkedRB.gameObject)
        {
            linkedRB.isKinematic = false;
            linkedRB.useGravity = true;
            collided = true;
        }

    }
}
