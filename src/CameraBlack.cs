/*
 * Keeps a single persistent camera controller that shows a camera only briefly. Blacken enables
 * myCam and sets a deadline delay seconds ahead. Update then calls Lighten to disable it once that
 * time passes.
 */
using UnityEngine;

public class CameraBlack : MonoBehaviour {

	public Camera myCam;
	bool blackened = false;
	float timer = 0;
	public float delay = 0.01f;

	public static CameraBlack Instance = null;

	public void Awake() {
		// The first instance becomes the shared Instance. A later copy destroys its own
		// GameObject.
		if(Instance == null){
			Instance = this;
		} else if (Instance != this){
			Destroy (gameObject);
		}
	
		DontDestroyOnLoad (gameObject);
	}

	// Use this for initialization
	void Start () {
		if(myCam == null){
			return;
		}

		// Starts with the camera disabled.
		Lighten();
	}
	
	// Update is called once per frame
	void Update () {
		if(!blackened){
			return;
		}

		if(Time.time > timer){
			Lighten();
		}
	}

	void Blacken(){
		if(myCam == null || blackened){
			return;
		}

		blackened = true;
		timer = Time.time + delay;
		myCam.enabled = true;
	}

	void Lighten(){
		if(myCam == null){
			return;
		}

		blackened = false;
		myCam.enabled = false;
	}
}
