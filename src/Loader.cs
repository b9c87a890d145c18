/*
 * Creates each shared manager from its prefab when this object wakes, skipping any whose static
 * Instance is already set, so reloading a scene with a Loader does not add a second copy.
 */
using UnityEngine;

public class Loader : MonoBehaviour {

	public GameObject gameManager;
	public GameObject soundManager;
	public GameObject challengeManager;
	public GameObject naviManager;
	public GameObject upgradeManager;

	void Awake () {
		if (GameManager.Instance==null){
			Instantiate(gameManager);
		}else{
			MyDebug.Log("GameManager already found");
		}
		   
		if (SoundManager.Instance==null) { 
			Instantiate(soundManager);
		}

		if (ChallengeManager.Instance==null) { 
			Instantiate(challengeManager);
		}

		if (NaviManager.Instance==null) { 
			Instantiate(naviManager);
		}

		if (UpgradeManager.Instance==null) { 
			Instantiate(upgradeManager);
		}
	}
}
