/*
 * Rolls the object around its local z axis by Time.time degrees once, so objects that start later
 * end up at different angles.
 */
using UnityEngine;

public class StartRotation : MonoBehaviour
{
    void Start()
    {
        transform.Rotate(Vector3.forward * Time.time);
    }
}
