using UnityEngine;

public class LimitVelocity : MonoBehaviour
{
    public Rigidbody rb;
    public float velLimit = 40f;

    // Use this for initialization
    void Start()
    {
        if (rb == null)
        {
            rb = GetComponent<Rigidbody>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Caps speed and keeps direction: at speed 50 with limit 40, velocity is scaled down to
        // 40.
        if (rb.velocity.magnitude > velLimit)
        {
            rb.velocity = rb.velocity.normalized * velLimit;
        }
    }
}
