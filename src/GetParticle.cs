/*
 * On each enable, takes a dust effect from the explosion pool and places it here; if there is no
 * pool or no effect is returned, nothing spawns.
 */
using UnityEngine;

public class GetParticle : MonoBehaviour {
	// Use this for initialization
	int mySize; 
	void OnEnable () {
		if (ExplosionPooler.current == null) {
			return; 
		} 
		GameObject dust = ExplosionPooler.current.getDusty (mySize);
		if (dust != null) {
			dust.name = "tempPooledParticle"; 
			dust.transform.position = transform.position; 
			dust.SetActive (true);
		}
	}
}
