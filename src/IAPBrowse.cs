/*
 * Only when gamepadAlso is set, watches the gamepad: a negative instance reacts to the left toggle
 * and any other to the right, and either one calls Click.
 */
using UnityEngine;

public class IAPBrowse : MonoBehaviour {

    public bool negative;
    public bool gamepadAlso;
	
	void Update ()
    {

        if (!gamepadAlso)
        {
            return;
        }

        if ((negative && GamepadManager.Instance.LeftToggle()) || (!negative && GamepadManager.Instance.RightToggle()))
        {
            Click();
        }
	}

    private void Click()
    {
        if (GamepadManager.Instance == null)
        {
            return;
        }
    }
}
