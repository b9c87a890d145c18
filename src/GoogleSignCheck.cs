/*
 * Each frame, shows signIn or signOut depending on whether the GPManager user is authenticated;
 * with no GPManager, both keep their current state.
 */
using UnityEngine;

public class GoogleSignCheck : MonoBehaviour {
	public GameObject signIn;
	public GameObject signOut; 
	// Update is called once per frame
	void Update () {
		if (GPManager.Instance != null) {
			if (GPManager.Instance.IsUserAuthenticated ()) {
				signIn.SetActive (false);
				signOut.SetActive(true); 
			} else {
				signIn.SetActive (true);
				signOut.SetActive (false); 
			}
		}
	}
}
