/*
 * Checks once per second whether vehicle id is purchased, then stops checking and hides this
 * object.
 */
using UnityEngine;

public class ForSaleCheck : MonoBehaviour 
{
	public int id;

	void Start () 
	{
		InvokeRepeating ("ManualUpdate",0,1.0f);
	}

	void ManualUpdate()
	{
		if (UpgradeManager.Instance.getVehiclePurchasePrefs (id)) {
			CancelInvoke();
			gameObject.SetActive(false);
		}
	}

}
