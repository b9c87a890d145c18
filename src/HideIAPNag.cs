/*
 * Each frame, shows the purchase prompt's sprite, collider and price text while the current item
 * is not bought, and hides all three once it is.
 */
using UnityEngine;

public class HideIAPNag : MonoBehaviour {

    public TextMesh myText;
    public SpriteRenderer rendi;
    public BoxCollider colli;

	void Update ()
    {
        Visibility(!UpgradeManager.Instance.isCurrentItemPurchased());
    }

    private void Visibility(bool status)
    {
        rendi.enabled = status;
        colli.enabled = status;
        if (status)
        {
            // The price shown is whatever string is stored under this PlayerPrefs key.
            myText.text = PlayerPrefs.GetString("CurrentIAPPrice");
        }
        else
        {
            myText.text = string.Empty;
        }
        
    }
}
