/*
 * At start, sets the text to the prefix plus the current controller's continue-button name.
 */
using UnityEngine;

public class BustedTextCtrlDependant : MonoBehaviour {

	public TextMesh myText;
	public string prefix = "PRESS ";

	void Start ()
	{
		if(myText && GamepadManager.Instance != null)
		{
			myText.text = prefix + GamepadManager.Instance.CtrlDependentContinueButtonName();
		}
	}
}
