/*
 * Draws three immediate-mode buttons on every GUI pass: set the bank to 999999, reset money, or
 * reset the shop through UpgradeManager.
 */
using UnityEngine;

public class CheatButton : MonoBehaviour {

	void OnGUI(){
		// The label is rebuilt on each OnGUI call, so the shown bank stays current.
		if(GUI.Button(new Rect(20,20,150,50), "GAIN MONEY\nbank: $" + GameManager.Instance.getStashMoney() ) ){
			GameManager.Instance.SetMoney(999999);
		}

		if(GUI.Button(new Rect(20,90,150,50), "LOSE MONEY\nbank: $" + GameManager.Instance.getStashMoney() ) ){
			GameManager.Instance.ResetMoney();
		}

		if(GUI.Button(new Rect(20,160,150,50), "RESET:\nCARS AND MAPS" )){
			UpgradeManager.Instance.ResetShop();
		}
	}
}
