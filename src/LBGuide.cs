/*
 * Rebuilds the label each frame from prefix, the button name GamepadManager gives for index 2, and
 * suffix, so it follows the current controller.
 */
using UnityEngine;

public class LBGuide : MonoBehaviour {

    public TextMesh myText;
    public string prefix = "PRESS ";
    public string suffix = " TO TOGGLE BETWEEN TOP SCORES";

    void Update()
    {
        if (myText && GamepadManager.Instance != null)
        {
            myText.text = prefix + GamepadManager.Instance.CtrlDependentButtonName(2) + suffix;
        }
    }
}
