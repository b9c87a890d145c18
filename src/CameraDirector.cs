using UnityEngine;

public class CameraDirector : MonoBehaviour {

	public Camera main;
	public Camera UI;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Both cameras are off in photo mode. Nothing is touched unless all three references
		// exist.
		if(main != null && UI != null && GameManager.Instance != null){
			main.enabled = !GameManager.Instance.isPhotoMode();
			UI.enabled = !GameManager.Instance.isPhotoMode();
		}
	
	}
}
