using UnityEngine;

/// <summary>
/// A person on foot. Shots and blasts come through Osuma; when the hitpoints run out the walker
/// leaves ExplosionPooler's walker debris where it stood and is gone. A civilian's death also
/// leaves its civilianDeath prefab, whose CivilianDeath costs the loot.
/// </summary>
public class Walker : MonoBehaviour {

	public int hitpoints = 1;
	public GameObject civilianDeath;

	public void GotShot(int damage) {
		GotHit(damage);
	}

	public void GotHit(int damage) {
		hitpoints -= damage;
		if (hitpoints < 1) {
			Die();
		}
	}

	void Die() {
		if (ExplosionPooler.current != null) {
			GameObject debris = ExplosionPooler.current.getWalkerDebris(0);
			if (debris != null) {
				debris.transform.position = transform.position;
				debris.SetActive(true);
			}
		}
		if (civilianDeath != null) {
			Instantiate(civilianDeath, transform.position, Quaternion.identity);
		}
		gameObject.SetActive(false);
	}
}
