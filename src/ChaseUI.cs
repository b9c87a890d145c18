/*
 * Shows its renderer only while GameManager reports the player car populated and the game
 * unpaused.
 */
using UnityEngine;

public class ChaseUI : MonoBehaviour {

	public Renderer myRend;

	void Start () {
		if(!myRend){
			myRend = GetComponent<Renderer>();
		}
	}

	void Update () {
		if(GameManager.Instance.playerCarPopulated && !GameManager.Instance.isPaused){
			myRend.enabled = true;
		} else {
			myRend.enabled = false;
		}
	}
}
