using UnityEngine;

/// <summary>
/// Garage button beside a ButtonScriptCS. An UpgradeBrowse button steps the paint of the current
/// car; an UpgradePurchase button buys the next step of one upgrade of the current car.
/// </summary>
public class UpgradeButton : MonoBehaviour {

	// The upgrade bought, in UpgradeManager's codes (Prepare, isMaxed): 0 turbo, 2 armor, 3 firepower.
	public int upgradeType;

	public void Browse(int suunta){
		UpgradeManager.Instance.Paint(suunta);
	}

	/// <summary>
	/// The direction is not used; each call buys one step, until the step reaches its cap. The price
	/// is that of the next step, from the car's price multiplier.
	/// </summary>
	public void Upgrade(int suunta){
		UpgradeManager upgMan = UpgradeManager.Instance;
		if (upgMan.isMaxed(upgradeType)) {
			return;
		}

		upgMan.Prepare(upgradeType);
		int hinta = upgMan.getTempPrice();
		if (!upgMan.CreditOK(hinta)) {
			return;
		}
		GameManager.Instance.SpendMoney(hinta);

		Vehicle car = upgMan.vehicles[upgMan.currentVehicleName];
		if (upgradeType == 0)
			car.turbo++;
		else if (upgradeType == 2)
			car.armor++;
		else if (upgradeType == 3)
			car.firepower++;

		MyDebug.Log(upgMan.getTempUpgradeName() + " upgraded for $" + hinta);
		upgMan.Save();
	}
}
