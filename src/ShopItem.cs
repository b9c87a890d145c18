using UnityEngine;

[System.Serializable]
public class ShopItem {
	public int index;
	//gameSku is the store-independent name of the item (map or car name), for Player Prefs.
	public string gameSku;
	//nickname is the name shown in the shop.
	public string nickname;
	//iapSku is the product id on the mobile store.
	public string iapSku;
	public int price;
	public bool purchased;

	/// <summary>
	/// The arguments are, in order, index, gameSku, nickname, iapSku, price and purchased.
	/// </summary>
	public ShopItem(int indeksi, string sav, string nam, string sku, int hinta, bool pur){
		index     = indeksi;
		gameSku   = sav;
		nickname  = nam;
		iapSku    = sku;
		price     = hinta;
		purchased = pur;
	}

	public void PurchaseMe(bool pur){
		purchased = pur;
		// Saved under gameSku, the key that UpgradeManager's isCurrentItemPurchased and SetupShop read.
		PlayerPrefsX.SetBool(gameSku, pur);
		MyDebug.Log("Kuittaus: "+gameSku+" ostettiin: "+pur);
	}
}
