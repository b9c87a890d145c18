using UnityEngine;

[System.Serializable]
public class IAPItem {
	//sku is the setting on the mobile store.
	public string sku = "iap_product_id_lowercase"; 
	public bool purchased;
	//gameSku is the store-independent name for the product, for Player Prefs.
	public string gameSku = "GAMEPRODUCTUPPERCASE";

	/// <summary>
	/// The arguments are, in order, sku, gameSku and purchased.
	/// </summary>
	public IAPItem (string sav, string nam, bool pur){
		sku       = sav;
		gameSku   = nam;
		purchased = pur;
	}

	public void PurchaseMe(){
		purchased = true;
		// The purchase is saved under gameSku, so it is tied to the product rather than the store.
		PlayerPrefsX.SetBool(gameSku, true);
		MyDebug.Log("Kuittaus: "+gameSku+" IAP ostettiin.");
	}
}
