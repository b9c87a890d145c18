using UnityEngine;

/// <summary>
/// Right trigger steps the button forward, left trigger back; right wins if both are held.
/// </summary>
public class GamepadTriggerInput : MonoBehaviour {
	public ButtonScriptCS myButton; 
	// Use this for initialization
	void Start(){
		// Falls back to a ButtonScriptCS on the same object when none is assigned.
		if (!myButton) {
			myButton = GetComponent<ButtonScriptCS> (); 
		} 
	} 
	// Update is called once per frame
	void Update () {
		//Trigger input references
		if (GamepadManager.Instance == null) {
			return; 
		}
		if (GamepadManager.Instance.RightTrigger ()) {
			myButton.OverrideClick (1); 
		}else if (GamepadManager.Instance.LeftTrigger ()) {
			myButton.OverrideClick (-1); 
		}
	}
}
