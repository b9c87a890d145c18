/*
 * Builds one button per deck slot by cloning a template button and stacking the clones downward,
 * linking each to its neighbours for up and down navigation. The template stays slot 0 and its
 * position is restored afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class PerkButtonCreator : MonoBehaviour
{

	public GameObject instanssi;
	float yPadding = 0.275f;

	List<ButtonScriptCS> buttonList = new List<ButtonScriptCS> ();

	// Use this for initialization
	void Start () 
	{
		int amount = UpgradeManager.Instance.getDeckCount();
		
		Vector3 firstPos = instanssi.transform.position;
		
		// Add script
		buttonList.Add(instanssi.GetComponent<ButtonScriptCS>());

		// Each pass moves the template down by yPadding along its own axes and drops the clone
		// there, so with three slots the clones sit 0.275 and 0.55 below.
		for(int i = 1; i < amount; i++)
		{
			GameObject button = Instantiate(instanssi, instanssi.transform.position, instanssi.transform.rotation);
			
			// Setup correctly
			button.transform.parent = instanssi.transform.parent;
			button.transform.localScale = instanssi.transform.localScale;
			instanssi.transform.Translate(-Vector3.up * yPadding, Space.Self);
			button.transform.position = instanssi.transform.position;
            button.GetComponent<TextDeckSlotData>().SetSlotID(i);

            buttonList.Add(button.GetComponent<ButtonScriptCS>());

			// Setup button behaviours
			int upperInt = i - 1;
			// buttonList indices match slot IDs because the template sits at index 0.
			if (upperInt >= 0)
			{
				// Set upper
				buttonList[i].SetUpperButton(buttonList[upperInt]);
				
				// Set lower
				buttonList[upperInt].SetLowerButton(button.GetComponent<ButtonScriptCS>());

			}
			
			int last = buttonList.Count - 1;
			// Clearing the newest button's lower link each pass leaves the bottom button with
			// none; the next pass replaces it.
			buttonList[last].SetLowerButton(null);
			
		
			button.GetComponent<ButtonScriptCS>().UnSelect();
			button.name = "perkSlot (" + i + ")";
			
		}
		
		// Return that pivot
		instanssi.transform.position = firstPos;
		instanssi.GetComponent<ButtonScriptCS>().MuteSelect();
	}
	

	// Update is called once per frame
	void Update () 
	{
		
	}
}
