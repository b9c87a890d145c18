using UnityEngine;

/// <summary>
/// The health of a car, the player's or an NPC's. Hits lower hp; at 0 the car is killed. A silent
/// kill only empties hp: the player's PC then decides between an extra life and the crash. An NPC
/// car's kill tells its components it crashed, blows it up and takes it off the map.
/// </summary>
public class Hitpoints : MonoBehaviour {

	public int hp = 3;
	public bool silentKill;
	public bool curVisibility = true;	// seen by a camera (Osuma plays the shot sound only then)

	int maxHP;
	bool player;

	void Awake() {
		maxHP = hp;
	}

	// The player's car: the chosen car's hitpoints with the perks' extra, which can grow in a round.
	public void SetupHP() {
		hp = UpgradeManager.Instance.getMaxHP();
		maxHP = hp;
		player = true;
	}

	public void GainHP(int amount) {
		hp = Mathf.Clamp(hp + amount, 0, player ? UpgradeManager.Instance.getMaxHP() : maxHP);
	}

	public void GotHit(int damage) {
		hp -= damage;
		if (hp <= 0) {
			Kill();
		}
	}

	public void GotShot(int damage) {
		GotHit(damage);
	}

	public void Kill() {
		hp = 0;
		if (!silentKill) {
			BroadcastMessage("CarCrash", null, SendMessageOptions.DontRequireReceiver);
			Explode();
		}
	}

	// A wrecked NPC car blows up (ExplosionPooler's medium fiery blast) and leaves the map.
	void Explode() {
		if (ExplosionPooler.current != null) {
			GameObject blast = ExplosionPooler.current.getFiery(1);
			if (blast != null) {
				blast.transform.position = transform.position;
				blast.SetActive(true);
			}
		}
		RemoveEnemy();
	}

	// Taken off the map without a crash; a pooled car waits for its next use.
	public void RemoveEnemy() {
		gameObject.SetActive(false);
	}

	public void Reset() {
		hp = maxHP;
	}

	void OnBecameVisible() {
		curVisibility = true;
	}

	void OnBecameInvisible() {
		curVisibility = false;
	}
}
