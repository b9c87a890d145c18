/*
 * Ends a getaway when the player's car enters this trigger with crew aboard. It spawns one fleeing
 * robber per crew member around the player, reports success to GameManager, and lifts the goal out
 * of reach. OnEnable restores the trigger radius to 24 each time the goal is enabled.
 */
using UnityEngine;

public class HeistGoal : MonoBehaviour {

    public GameObject robber;
    public float heightOffset = 3f;
    public SphereCollider myTrigger;
    private float area = 2.7f;
    private float myTriggerStartRadius = 24f;

    void OnEnable()
    {

        // Unity's bool conversion makes this true when the collider is unassigned or has been
        // destroyed.
        if (myTrigger == false)
        {
            myTrigger = GetComponent<SphereCollider>();
        }
        myTrigger.radius = myTriggerStartRadius;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.gameObject.tag == "Player")
        {
            // Entering without crew aboard does nothing, so the goal stays active.
            if (GameManager.Instance.playerCarPopulated)
            {
                ExitRobbers();
                GameManager.Instance.GetawayEnd(true);
                // Raising the goal 1000 units moves its trigger away from the player, so the same
                // goal does not fire again.
                transform.position += Vector3.up*1000f;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.root.gameObject.tag == "Player")
        {
            
        }
    }

    private void ExitRobbers()
    {
        for (int i = 0; i < GameManager.Instance.getCrewCount(); i ++)
        {
            // Each robber is placed at a random offset of up to ±2.7 along the goal's right and
            // forward axes around the player, raised by heightOffset.
            GameObject newGuard = Instantiate(robber, GameManager.Instance.getPlayerCurrentPos() + transform.right*Random.Range(-area, area) + transform.forward * Random.Range(-area, area) + Vector3.up * heightOffset, Quaternion.identity);
            newGuard.transform.Rotate(Vector3.up*Random.Range(-270f, 270f));
            newGuard.GetComponent<Robber>().SetMaster(null);
            newGuard.GetComponent<Robber>().Flee(GameManager.Instance.player);
        }
    }
}
