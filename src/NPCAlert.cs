/*
 * Polls every 1.25 seconds during a chase for the player within sightDistance, and calls Alert on
 * the NPC component on the same object when the player is found or bumps into it fast. Once
 * alerted, later polls return early.
 */
using UnityEngine;

public class NPCAlert : MonoBehaviour
{
	private bool alerted;
	private NPC NPCScript;
	private float frequency = 1.25f;
	public float sightDistance = 50f;

	private void Start()
	{
		if (gameObject.GetComponent<NPC>() != null)
		{
			NPCScript = gameObject.GetComponent<NPC>();
		}
		else
		{
			NPCScript = null;
		}
		// The first poll waits one full interval, and later polls repeat at the same period.
		InvokeRepeating("LookForPlayer", frequency, frequency);
	}

	private void LookForPlayer()
	{
		if (!GameManager.Instance.getChaseStatus() || alerted)
		{
			return;
		}
		if (NPCScript != null)
		{
			// An NPC that is already awake counts as alerted even if no player is in range.
			alerted = !NPCScript.sleeping;
		}
		Collider[] nearbyColliders = Physics.OverlapSphere(transform.position, sightDistance);
		for (int i = 0; i < nearbyColliders.Length; i++)
		{
			Collider collider = nearbyColliders[i];
			// The root's tag is checked, so a child collider of the player still matches.
			if (collider.transform.root.gameObject.tag == "Player")
			{
				alerted = true;
				break;
			}
		}
		if (alerted)
		{
			if (NPCScript != null)
			{
				NPCScript.Alert();
			}
			else
			{
				MyDebug.Log("missing NPC script");
			}
		}
	}

	private void OnCollisionEnter(Collision collision)
	{
		// Impacts slower than 7 units per second of relative speed are ignored.
		if (collision.relativeVelocity.magnitude > 7f && NPCScript != null && (collision.gameObject.tag == "Player" || collision.transform.root.gameObject.tag == "Player"))
		{
			alerted = true;
			if (NPCScript != null)
			{
				NPCScript.Alert();
			}
			else
			{
				MyDebug.Log("missing NPC script");
			}
		}
	}
}
