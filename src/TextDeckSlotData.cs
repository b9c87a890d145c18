/*
 * Label for one manual card deck slot. It shows the 1-based slot number, a tab, and the card name,
 * or an empty-slot marker when UpgradeManager reports the slot as not unlocked. The text is
 * rebuilt every frame so reorders appear at once. Click moves the card up for a negative suunta
 * and down otherwise, then refreshes the perk description.
 */
using UnityEngine;

public class TextDeckSlotData : MonoBehaviour {

    string tmp = string.Empty;

    public int mySlot; // which manual card deck slot?

    public TextMesh myText;
    
    private bool locked;

	// Use this for initialization
	void Start () {
        // Slot 0 is shown as "1" followed by a tab.
        tmp = "" + (mySlot + 1) + "\t" + UpgradeManager.Instance.getManualCardName(mySlot);
        myText.text = tmp;
    }
	
	// Update is called once per frame
	void Update () {
        tmp = "" + (mySlot + 1) + "\t" + UpgradeManager.Instance.getManualCardName(mySlot);
        if (!UpgradeManager.Instance.getManualCardUnlockStatus(mySlot)) {
            tmp = ((mySlot + 1) + "\t--EMPTY SLOT--");
        }
        myText.text = tmp;
    }

    public void SetSlotID(int id) {
        mySlot = id;
    }

    public void UpdateDescription() {
        UpgradeManager.Instance.PerkDescription(mySlot);
    }

    public bool isLocked() {
        return locked;
    }

    public void Click(int suunta) {
        if (suunta < 0) {
            UpgradeManager.Instance.OrderCardUp(mySlot);
        } else {
            UpgradeManager.Instance.OrderCardDown(mySlot);
        }
        UpgradeManager.Instance.PerkDescription(mySlot);
    }
}
