/*
 * Each frame the matching gamepad toggle fires, steps the linked LanguageButton by one: negative
 * uses the left toggle and -1, otherwise the right toggle and +1.
 */
using UnityEngine;

public class BrowseLanguage : MonoBehaviour {

		public LanguageButton slaveButton;
		public bool negative;

		private void Update ()
		{
			if(negative && GamepadManager.Instance.LeftToggle() ||
				!negative && GamepadManager.Instance.RightToggle() )
			{
				Click();
			}
		}
		
		void Click ()
		{
			if(slaveButton == null)
			{
				return;
			}

			if(negative )
			{
				slaveButton.Browse (-1);
			}
			else
			{
				slaveButton.Browse (1);
			}

		}
		
}
