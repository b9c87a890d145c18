/*
 * Shows a floating "$value" label five units above this object and adds the value to the game's
 * money.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class MoneyReceiver : MonoBehaviour 
{

	void PickedMoney (int value)
	{
		MyDebug.Log("<color=#ff5500>MoneyReceiver</color>");

		if(GameManager.Instance != null)
		{
			GameManager.Instance.myGUIString (0, "$" + value, transform.position + Vector3.up *5, false, false);
			GameManager.Instance.GotMoney (value);
			
		}
		
	}


	// eof
}
