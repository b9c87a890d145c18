/*
 * Each frame, turns the assigned renderer on when UpgradeManager reports enough credit and off
 * otherwise; without a renderer it does nothing.
 */
using UnityEngine;

public class HideIfNoMoney : MonoBehaviour {

    public Renderer myRend;

	void Update ()
    {
        if (myRend)
        {
            if (!UpgradeManager.Instance.CreditOK())
            {
                myRend.enabled = false;
            }
            else
            {
                myRend.enabled = true;
            }
        }
	}
}
