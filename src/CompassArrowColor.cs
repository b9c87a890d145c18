/*
 * Tints the arrow's material every frame. In compass direction 1 it is red, then green once the
 * player car is populated, then blue once all bags are collected. Direction 2 is always blue.
 */
using UnityEngine;

public class CompassArrowColor : MonoBehaviour {

	public Renderer rendi;
	Material myMat;
	public Color[] myCols = { Color.red, Color.green, Color.blue };

	// Use this for initialization
	void Start () {
	
		if(rendi == null){
			rendi = GetComponent<Renderer>();
		}

		// Renderer.material gives a per-renderer copy, so the tint touches only this arrow.
		myMat = rendi.material;
		
	}
	
	// Update is called once per frame
	void Update () {
		// Indexes 0 to 2 below need at least three colors.
		if(myCols.Length < 3){
			return;
		}

		 // red, green, blue

		if(GameManager.Instance.getCompassDir() == 1){

			if(GameManager.Instance.AllBagsCollected()){
				myMat.color = myCols [2];
			} else if(GameManager.Instance.playerCarPopulated) {
				myMat.color = myCols [1];
			} else {
				myMat.color = myCols [0];
			}

		} else if(GameManager.Instance.getCompassDir() == 2){
			myMat.color = myCols [2];
		}
	}
}
