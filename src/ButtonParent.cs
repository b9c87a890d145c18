/*
 * On each enable, unselects every child button and selects the default one through a MuteSelect
 * message.
 */
using UnityEngine;


public class ButtonParent : MonoBehaviour {

	public GameObject defaultButton;
	public ButtonScriptCS[] myButtons;
	// Use this for initialization
	void Start ()
	{
		myButtons = GetComponentsInChildren<ButtonScriptCS>();
	}
	

	/// <summary>
	/// On the first activation OnEnable runs before Start, so it iterates the inspector-assigned
	/// array.
	/// </summary>
	void OnEnable ()
	{

		foreach(ButtonScriptCS button in myButtons)
		{
			button.UnSelect();
		}

		defaultButton.SendMessage("MuteSelect");
		
	}
}
