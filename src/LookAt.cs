using UnityEngine;

public class LookAt : MonoBehaviour
{

    public Transform target;
    Quaternion initialRotation;
    public float yOffset;
    public bool zeroY = true;

    // Use this for initialization
    void Start()
    {
        this.initialRotation = this.transform.localRotation;
     
    }

    // Update is called once per frame
    void LateUpdate()
    {
        Vector3 direction = target.position - transform.position; // Compute Direction , this gives direction from car to target
        if(zeroY)
        {
            // With zeroY the height difference is dropped, so the object turns only around the
            // vertical axis.
            direction.y = 0;
        }
        
        Quaternion rotation = Quaternion.LookRotation(direction); // Get the Quaternion rotation relative to the above direction for the camera to point at the target
        // Sets world rotation, replacing any rotation inherited from a parent.
        transform.rotation = rotation; // Apply rotation to the camera.

    }
}
