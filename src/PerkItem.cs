using UnityEngine;

/// <summary>
/// One card of the perk deck. The xp step is the experience needed before the card shows.
/// </summary>
[System.Serializable]
public class PerkItem {
	public int index;
	public string nickname;
	public bool powerPerk;
	public string description;
	public int xpStep;

	/// <summary>
	/// The arguments are, in order, index, name, power perk, description and xp step.
	/// </summary>
	public PerkItem(int indeksi, string nam, bool power, string desc, int step){
		index = indeksi;
		nickname = nam;
		powerPerk = power;
		description = desc;
		xpStep = step;
	}

	public int getIndex(){
		return index;
	}

	public string getName(){
		return nickname;
	}

	public int getXpStep(){
		return xpStep;
	}

	public bool isPowerPerk(){
		return powerPerk;
	}
}
