/*
 * Fills a text mesh once at start with the second player's input device and weapon name, or a
 * disabled line when no device is counted.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class MultiplayerInfo : MonoBehaviour
{
	public TextMesh myText;

	void Start ()
	{
		if (myText != null) myText.text = string.Empty;

		// Without the text mesh or either manager, the text stays empty.
		if(myText != null && UpgradeManager.Instance != null && GamepadManager.Instance != null)
		{
			// 2p
			if(GamepadManager.Instance.getDeviceCount() > 1)
			{
				// Index 1 is passed for the weapon lookup of the player labelled 2.
				int playerID = 1;
				int weapon = UpgradeManager.Instance.getCurrentWeapon (playerID);
				myText.text = "Player" + 2 + ": GAMEPAD " + 2 + "\n" + "Weapon: " + UpgradeManager.Instance.getWeaponName (weapon).ToUpper ();

			} 
			else if(GamepadManager.Instance.getDeviceCount() == 1)
			{
				int playerID = 1;
				int weapon = UpgradeManager.Instance.getCurrentWeapon (playerID);
				myText.text = "Player" + 2 + ": " + "MOUSE" + "\n" + "Weapon: " + UpgradeManager.Instance.getWeaponName (weapon).ToUpper ();

			}
			else
			{
				// NO SECOND PLAYER IN THE GAME
				myText.text = "Player" + 2 + ": " + "DISABLED";

			}
			
			// Uppercases the whole line, including the "Player" label.
			myText.text = myText.text.ToUpper ();
			
		}
		
	}
	

}
