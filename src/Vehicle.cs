using UnityEngine;

/// <summary>
/// One car of UpgradeManager's roster. The upgrade steps (turbo, armor, firepower) start at 1, and
/// firepower is also the index of the car's weapon.
/// </summary>
[System.Serializable]
public class Vehicle {
	public int index;
	public string nickname;
	public int speed;
	public int turbo;
	public int armor = 1;
	public int hp;
	public int firepower;
	public int paint;
	public int price;
	public bool purchased;
	public float priceMultiplier;
	// Distance driven, in meters.
	public int mileage;

	/// <summary>
	/// The arguments are, in order, index, name, speed, turbo, hp, weapon, paint, price, purchased
	/// and price multiplier.
	/// </summary>
	public Vehicle(int indeksi, string nam, int spd, int tur, int hitpoints, int weapon, int pnt, int hinta, bool pur, float multiplier){
		index = indeksi;
		nickname = nam;
		speed = spd;
		turbo = tur;
		hp = hitpoints;
		firepower = weapon;
		paint = pnt;
		price = hinta;
		purchased = pur;
		priceMultiplier = multiplier;
	}

	public void Mileage(int meters){
		mileage += meters;
	}

	/// <summary>
	/// The mileage in kilometres with three decimals, for example 1500 m gives "1.500".
	/// </summary>
	public string formattedDistance(){
		return (mileage / 1000f).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The car is unlocked. Only the flag in memory changes; the shop item keeps the saved purchase.
	/// </summary>
	public void Hello(){
		purchased = true;
		MyDebug.Log("Hello, " + nickname + " unlocked.");
	}
}
