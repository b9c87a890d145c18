/*
 * Fades a TextMesh in. While animate is set, it also recolors the text to a random saturated,
 * bright hue every flickerRate seconds.
 */
using UnityEngine;

public class ColorizeText : MonoBehaviour {

	public Color fadeColor = new Color(1f, 1f, 1f, 0.0f);
	public TextMesh myText;

	public bool animate = true;
	public bool useFade;

	Vector3 initPos;

	float nextFlicker;

	float flickerRate = 0.09f;
	
	void OnEnable(){
		// Each enable restarts the fade from fully transparent.
		fadeColor.a = 0f;
		myText.color = fadeColor;
	}

	void Start () {
	
	}

	void Update () {
		if(animate){
			Colorize();
		}
		

		// With useFade off, alpha snaps to 1. With it on, alpha rises by deltaTime, so the fade
		// takes about one second.
		if(fadeColor.a < 1f && useFade){
			fadeColor.a += Time.deltaTime;
		} else {
			fadeColor.a = 1f;
		}

		myText.color = fadeColor;
	}

	void Colorize(){
		if(Time.time > nextFlicker){

			// Keeps the current alpha so that a new hue does not undo the fade.
			float a = fadeColor.a;

			fadeColor = Random.ColorHSV(0f, 1f, 0.7f, 1f, 0.9f, 1f, a, a);
			nextFlicker = Time.time + flickerRate;
		}
	}

	void ColorRandom(){

		fadeColor = Random.ColorHSV (0f, 1f, 0.7f, 1f, 0.9f, 1f, 0.7f, 1f);
	}

	void DoAnimate(){
		animate = true;
	}
}
