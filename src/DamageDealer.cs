/*
 * From wave 15 on, and at most once per hitDelay seconds, checks a 0.4-unit sphere around this
 * object; the first collider whose root is on a mask layer ungrounds that root's CarControl and
 * deals one point through Hitpoints.GotShot.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class DamageDealer : MonoBehaviour
{
	public LayerMask mask = -1;

	private float radius = 0.4f;

	private int rotPower = 3000;

	private float upForce = 0.6f;

	private int pushPower = 20000;

	private float lastHit = 1f;

	private float hitDelay = 3f;

	private int damage = 1;

	private int activateAfterWave = 15;

	private void Update()
	{
		if (GameManager.Instance.getCurrentWave() >= activateAfterWave && !(Time.time < lastHit))
		{
			Collider[] hits = Physics.OverlapSphere(transform.position, radius);
			for (int i = 0; i < hits.Length; i++)
			{
				GameObject hitRoot = hits[i].transform.root.gameObject;
				// A root on layer 8 gives 1 << 8, which is 256, and matches only when that bit is
				// set in mask.
				if (((1 << hitRoot.layer) & (int)mask) != 0)
				{
					// One hit per hitDelay: the first matching collider ends the search, so a root
					// with several colliders is hit once.
					lastHit = Time.time + hitDelay;
					if (hitRoot.GetComponent<CarControl>())
					{
						hitRoot.GetComponent<CarControl>().Unground();
					}
					if (hitRoot.GetComponent<Hitpoints>())
					{
						hitRoot.GetComponent<Hitpoints>().GotShot(damage);
					}
					break;
				}
			}
		}
	}
}
