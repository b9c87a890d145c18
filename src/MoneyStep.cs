using UnityEngine;

/// <summary>
/// An item on the money stairs: something the player can buy for a price. The type tells what the
/// index points to: 1 a car, 3 a weapon, 4 a mod.
/// </summary>
[System.Serializable]
public class MoneyStep {
	public int index;
	public string nickname;
	public int moneyStep;
	public int type;

	/// <summary>
	/// The arguments are, in order, name, price, type and index.
	/// </summary>
	public MoneyStep(string nam, int step, int laji, int indeksi){
		nickname = nam;
		moneyStep = step;
		type = laji;
		index = indeksi;
	}

	public string getName(){
		return nickname;
	}

	public int getStep(){
		return moneyStep;
	}

	/// <summary>
	/// Name and price as the purchase popup writes them, for example "SPORT, $232000".
	/// </summary>
	public string getPriceTag(){
		return nickname + ", $" + moneyStep;
	}
}
