/*
 * Forwards a gamepad Confirm or Cancel press, chosen by myButtonType, to the linked button as
 * Click(1) on each frame the press reads true; with no button linked, nothing happens.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class GamepadButton : MonoBehaviour {
	public enum MyButtonType{Confirm, Cancel};
	public ButtonScriptCS myButton;
	public MyButtonType myButtonType;

	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		switch(myButtonType){
		case MyButtonType.Confirm:
			if(GamepadManager.Instance.Confirm() && myButton){
				myButton.Click(1	); 
			}
			break; 
		case MyButtonType.Cancel:
			if(GamepadManager.Instance.Cancel() && myButton){
				myButton.Click(1);
			}
			break; 
		}
	}
}
