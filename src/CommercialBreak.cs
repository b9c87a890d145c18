/*
 * Runs an ad break. After preDelay it asks MainosManager for an interstitial and counts down delay
 * seconds. It then loads the scene stored under the commercialEnd pref.
 */
using UnityEngine;

public class CommercialBreak : MonoBehaviour {

	public TextMesh timer;
	public bool doDebug;

	bool adStarted = false;
	bool returned = false;

	float continueTime = 3.0f;
	float preDelay = 0.5f;
	float delay = 2f; // minimum time to watch ad

	string paluuMappi = "?";

	bool lastFocusStatus;

	void Start () {

		paluuMappi = PlayerPrefs.GetString("commercialEnd");

		adStarted = false;
		returned = false;

		// Invoke runs on scaled time, so a timeScale of 0 left over from a pause would keep Mainos
		// from ever firing.
		Time.timeScale = 1f;

		Invoke ("Mainos", preDelay);
	}

	void OnDisable(){
		// Drops a pending Mainos if the object is disabled before preDelay passes.
		CancelInvoke ();
	}
	
	void Mainos(){

		continueTime = Time.time + delay;
		adStarted = true;

		if(MainosManager.Instance != null){

			MainosManager.Instance.ShowInterstitial();

		}

	}

	void Update () {
		if(!adStarted){
			return;
		}

		float delayDisplay = continueTime - Time.time;

		if(delayDisplay <= 0f){
			delayDisplay = 0f;
			// Update keeps running after the countdown ends, so returned makes the scene load
			// happen once.
			if(!returned){
				Paluu();
			}
		}

		if(doDebug && timer){
			timer.text = string.Empty + delayDisplay + "\n" + paluuMappi + "\ntimescale: " + Time.timeScale 
				+ "\ncontinueTime: " + continueTime + "\ntime now: " + Time.time + "\nPause status: " + GameManager.Instance.getPauseStatus();
		}

	}

	void Paluu(){

		returned = true;

		//default
		string paluu = PlayerPrefs.GetString ("commercialEnd");

		// Names shorter than three characters fall back to the title scene.
		if(paluu == null || paluu.Length < 3){
			paluu = "title";
		}

		MySceneLoader.LoadLevel( paluu );
		
	}

	void OnApplicationFocus(bool hasFocus){
		
		// Unpauses only on the transition from unfocused to focused, such as returning from the
		// ad.
		if(hasFocus && !lastFocusStatus){
			GameManager.Instance.ForceUnPause();
		} 
		
		lastFocusStatus = hasFocus;
	}
}
