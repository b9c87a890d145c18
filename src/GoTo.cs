/*
 * Restores normal time scale before waiting, because WaitForSeconds runs on scaled time, then
 * loads the whereTo scene after delay seconds.
 */
using UnityEngine;
using System.Collections;

public class GoTo : MonoBehaviour {
	//Init
	public float delay;
	public string whereTo = "title";
	void Start(){
		if (Time.timeScale != 1f) {
			Time.timeScale = 1f; 
		}
		StartCoroutine ("Go"); 
	}
	IEnumerator Go(){
		yield return new WaitForSeconds (delay);
		MySceneLoader.LoadLevel(whereTo); 
	} 
} 
