/*
 * Confirmation dialog for an upgrade purchase. While active, it refreshes its text from
 * UpgradeManager every frame and takes gamepad confirm or cancel input, and enabling or disabling
 * it toggles UpgradeManager's popup phase. Confirm buys only when credit suffices and then closes
 * like Cancel, which tells the opening hotspot to MuteSelect.
 */
using UnityEngine;

public class Popup : MonoBehaviour {

    private GameObject lastHotspot; // if we are calling from an object's hotspot
    public TextMesh myText;

    public Popup () {

    }

	public void Sender (GameObject clickFromHere) {
        lastHotspot = clickFromHere;
    }

    private void Update () {
        if (!gameObject.activeInHierarchy) {
            return; // waits for popup to activate...
        }
        if (myText != null) {
            myText.text = UpgradeManager.Instance.getPurchaseText();
        }
        if (GamepadManager.Instance.Confirm())
        {
            Confirm();
        }
        else if (GamepadManager.Instance.Cancel())
        {
            Cancel();
        }
    }

    public void Confirm () {
        // Without enough credit, the popup stays open.
        if (!UpgradeManager.Instance.CreditOK()) {
            MyDebug.Log("Popup, not enough money");
            return;
        }
        MyDebug.Log("Popup, confirm");
        UpgradeManager.Instance.ConfirmPurchase();
        Cancel();
    }

    public void Cancel () {
        MyDebug.Log ("Cancel popuppi");
        if (lastHotspot != null) {
            lastHotspot.SendMessage("MuteSelect"); // avoid several calls
        }
        gameObject.SetActive(false);
    }

	/// <summary>
	/// The text is cleared on both enable and disable, so old purchase text is not left showing
	/// before Update refreshes it.
	/// </summary>
	private void OnEnable() {
        myText.text = string.Empty;
        UpgradeManager.Instance.PopupPhase(true);
    }

    private void OnDisable() {
        myText.text = string.Empty;
        UpgradeManager.Instance.PopupPhase(false);
    }
}
