using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's persistent singleton: settings, time scale and pause, menu and loading state, map
/// selection and unlocks, the player's money, and the state of the level being played. Loader
/// creates it once from its prefab; a later copy destroys itself.
/// </summary>
public partial class GameManager : MonoBehaviour {

	public static GameManager Instance = null;

	public enum GamePhase { Playing, Tutorial, GOAL, LIVE, GameOverPhaseOne, GameOverPhaseTwo, CreditsPhaseOne, CreditsPhaseTwo };
	public GamePhase currentPhase;

	// Set on the prefab.
	public GameObject reBirth;			// the effect where the player comes back
	public Texture2D mouseOverCursor;	// the cursor over a button
	public Texture2D[] textures;		// the car paints
	public GameObject helper;			// the sidekick perk's friendly car
	public GameObject drone;			// the drone perk's helper
	public GameObject guiText;			// a TextMesh, copied by myGUIString
	public float guiTextTime = 2f;
	public float regularTimeScale = 1f;
	public float bulletTimeScale = 0.17f;

	#region boot and settings
	void Awake() {
		if (Instance == null) {
			Instance = this;
		} else if (Instance != this) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		Load();
	}

	void Start() {
		MyDebug.Log("GameManager initialize");
	}

	public void Save() {
		PlayerPrefs.SetInt("StashMoney", stashMoney);
		PlayerPrefs.Save();
	}

	public void Load() {
		stashMoney = PlayerPrefs.GetInt("StashMoney");
		currentLevelSelection = PlayerPrefs.GetString("CurrentLevel", mapNames[0]);
	}

	// Hard reset: this copy goes, and the preload scene's Loader makes a fresh one.
	public void Delete() {
		Destroy(gameObject);
	}

	// Camera distance and angle, saved in whole units. The defaults are NaviManager's MEDIUM preset.
	public float getCameraDist() {
		return PlayerPrefs.GetInt("maxCameraDistance", 58);
	}

	public void setCameraDist(float dist) {
		PlayerPrefs.SetInt("maxCameraDistance", Mathf.RoundToInt(dist));
	}

	public float getCameraAngle() {
		return PlayerPrefs.GetInt("CameraAngle", -3);
	}

	public void setCameraAngle(float angle) {
		PlayerPrefs.SetInt("CameraAngle", Mathf.RoundToInt(angle));
	}

	// 0 is normal and 1 hard; each call switches.
	public int getDifficulty() {
		return PlayerPrefs.GetInt("Difficulty");
	}

	public void setDifficulty() {
		PlayerPrefs.SetInt("Difficulty", getDifficulty() > 0 ? 0 : 1);
	}

	// The compass option, on from the first boot (FirstBootSettings). Either direction switches it.
	public void Compass(int suunta) {
		PlayerPrefsX.SetBool("CompassToggle", !PlayerPrefsX.GetBool("CompassToggle"));
	}

	public string strCompassDir() {
		return PlayerPrefsX.GetBool("CompassToggle") ? "ON" : "OFF";
	}

	// Freeride, a world without cops and traffic. It is switched by the TutorialDisable button, so
	// it is kept under the tutorial opt-out key that Tutoriaali reads.
	public bool isOmegaMan() {
		return PlayerPrefsX.GetBool("tutorialDisabled");
	}

	public void ToggleOmegaMan() {
		PlayerPrefsX.SetBool("tutorialDisabled", !isOmegaMan());
	}

	bool photoMode;

	public bool isPhotoMode() {
		return photoMode;
	}

	public void EnterPhotoMode() {
		photoMode = true;
	}

	public void ExitPhotoMode() {
		photoMode = false;
	}
	#endregion

	#region time: pause and bullet time
	public bool isPaused;
	public bool unpausing;	// true for the frame after an unpause, while buttons ignore input
	bool bulletTime;
	Coroutine bulletTimeEnd;

	public float getRegularTimeScale() {
		return regularTimeScale;
	}

	public float getBulletTimeScale() {
		return bulletTimeScale;
	}

	public bool getPauseStatus() {
		return isPaused;
	}

	/// <summary>
	/// Pausing stops time at once. Unpausing waits one frame, so the press that unpaused does not
	/// also click a button of the game.
	/// </summary>
	public void Pause() {
		if (unpausing) {
			return;
		}
		if (!isPaused) {
			isPaused = true;
			Time.timeScale = 0;
			if (SoundManager.Instance != null) {
				SoundManager.Instance.PauseAudio();
			}
		} else {
			StartCoroutine(UnPausing());
		}
	}

	IEnumerator UnPausing() {
		unpausing = true;
		yield return null;
		ForceUnPause();
	}

	public void ForceUnPause() {
		isPaused = false;
		unpausing = false;
		Time.timeScale = bulletTime ? bulletTimeScale : regularTimeScale;
		if (SoundManager.Instance != null) {
			SoundManager.Instance.UnPauseAudio();
		}
	}

	// Slow motion for the given real seconds.
	public void BulletTime(float duration) {
		if (bulletTimeEnd != null) {
			StopCoroutine(bulletTimeEnd);
		}
		bulletTime = true;
		if (!isPaused) {
			Time.timeScale = bulletTimeScale;
		}
		bulletTimeEnd = StartCoroutine(BulletTimeEnd(duration));
	}

	IEnumerator BulletTimeEnd(float duration) {
		yield return new WaitForSecondsRealtime(duration);
		BulletTimeStop();
	}

	public void BulletTimeStop() {
		if (bulletTimeEnd != null) {
			StopCoroutine(bulletTimeEnd);
		}
		bulletTime = false;
		if (!isPaused) {
			Time.timeScale = regularTimeScale;
		}
	}
	#endregion

	#region menus and loading
	bool selectionDone;
	bool waitForAnimations;
	bool loadingDone;

	// A level start or a purchase was chosen; ResetShopActivity clears it.
	public void SelectionDone(bool status) {
		selectionDone = status;
	}

	// Set while a chosen start waits for its animations; every menu button clears it on Start.
	public void WaitForAnimations(bool status) {
		waitForAnimations = status;
	}

	public bool getWaitingStatus() {
		return waitForAnimations;
	}

	// Clicks are locked from a selection until the next scene's buttons start.
	public bool isTimeDelayLocked() {
		return selectionDone && waitForAnimations;
	}

	public void LoadingDone(bool status) {
		loadingDone = status;
	}
	#endregion

	#region maps
	// The stages, in NaviManager's order, and the names the menus show. The first is free; the shop
	// saves each bought one under its name in upper case.
	string[] mapNames = { "desert", "winter", "peaks", "dtroit", "vegas" };
	string[] mapNicknames = { "devil's plains", "misty fields", "martin's valley", "motor bay", "golden sands" };
	string[] testLevels = { "testailu" };
	string currentLevelSelection;

	public void setCurrentLevelSelection(string levelName) {
		currentLevelSelection = levelName;
	}

	public string getCurrentLevelSelection() {
		return currentLevelSelection;
	}

	// Back to the first stage, the same choice NaviManager.LevelSelect("desert") stores.
	public void DefaultLevel() {
		currentLevelSelection = mapNames[0];
		PlayerPrefs.SetString("CurrentLevel", mapNames[0]);
		PlayerPrefs.SetInt("SelectedLevel", 0);
	}

	// A map that is not a stage keeps its own name.
	public string getMapNickname(string mapName) {
		int i = System.Array.IndexOf(mapNames, mapName);
		return i < 0 ? mapName : mapNicknames[i];
	}

	public string ToTitleCase(string teksti) {
		return System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(teksti.ToLower());
	}

	public int getMapCount() {
		return mapNames.Length;
	}

	// Only the stages after the first are sold; any other map (challenge, tutorial) is open.
	public bool isMapUnlocked(string mapName) {
		int i = System.Array.IndexOf(mapNames, mapName);
		return i <= 0 || PlayerPrefsX.GetBool(mapName.ToUpper());
	}

	public int getMapUnlockCount() {
		int count = 0;
		foreach (string mapName in mapNames) {
			if (isMapUnlocked(mapName)) {
				count++;
			}
		}
		return count;
	}

	// Run as the stage select opens: with every stage unlocked the game counts as completed, which
	// IsGameCompleted and GameCompletedNotifier show.
	public void CheckMapUnlocks() {
		if (getMapUnlockCount() == getMapCount()) {
			PlayerPrefs.SetInt("IsGameCompleted", 1);
		}
	}

	public bool getCompleteStatus(string mapName) {
		return PlayerPrefsX.GetBool(mapName + "_complete");
	}

	public bool isTestLevel(string mapName) {
		return System.Array.IndexOf(testLevels, mapName) >= 0;
	}
	#endregion

	#region money and shop
	int stashMoney;		// saved in PlayerPrefs "StashMoney"
	int totalReward;	// what RewardPlayer gave in this round

	public int getStashMoney() {
		return stashMoney;
	}

	public void SpendMoney(int amount) {
		stashMoney -= amount;
		Save();
	}

	public void ResetMoney() {
		stashMoney = 0;
		Save();
	}

	// The reward goes to the stash at once and counts in this round's total.
	public void RewardPlayer(int amount) {
		stashMoney += amount;
		totalReward += amount;
		Save();
	}

	public int getTotalReward() {
		return totalReward;
	}

	// Metres driven, added up for each map under "<map>_mileage".
	public void UpdateMileage(int meters) {
		string key = MySceneLoader.loadedLevelName() + "_mileage";
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + meters);
	}

	public int getTextureCount() {
		return textures == null ? 0 : textures.Length;
	}

	// In-app purchases go to the store, which knows every shop item by its SKU. The store answers
	// through StoreListener: with its products once set up, then with each purchase paid or not.
	UnityEngine.Purchasing.IStoreController storeController;

	public void SetupIAPList() {
		UnityEngine.Purchasing.ConfigurationBuilder builder = UnityEngine.Purchasing.ConfigurationBuilder.Instance(UnityEngine.Purchasing.StandardPurchasingModule.Instance());
		foreach (string sku in UpgradeManager.Instance.getShopItemList()) {
			builder.AddProduct(sku, UnityEngine.Purchasing.ProductType.NonConsumable);
		}
		UnityEngine.Purchasing.UnityPurchasing.Initialize(new StoreListener(this), builder);
	}

	// The store's price of the product being browsed (UpgradeManager's "CurrentNonConsumable").
	public string getCurrentIAPPrice() {
		UnityEngine.Purchasing.Product product = storeController.products.WithID(PlayerPrefs.GetString("CurrentNonConsumable"));
		return product == null ? string.Empty : product.metadata.localizedPriceString;
	}

	public void PurchaseNonConsumable() {
		storeController.InitiatePurchase(PlayerPrefs.GetString("CurrentNonConsumable"));
	}

	public void ReportAchievement(string achievementID) {
		if (GPManager.Instance != null) {
			GPManager.Instance.ReportAchievementProgress(achievementID, 100f);
		}
	}

	public void ShowLeaderboards() {
		if (GPManager.Instance != null) {
			GPManager.Instance.ShowLeaderboardUI();
		}
	}

	// Only the cheat button sets the stash outright.
	public void SetMoney(int amount) {
		stashMoney = amount;
		Save();
	}

	class StoreListener : UnityEngine.Purchasing.IStoreListener {
		GameManager gm;

		public StoreListener(GameManager gm) {
			this.gm = gm;
		}

		public void OnInitialized(UnityEngine.Purchasing.IStoreController controller, UnityEngine.Purchasing.IExtensionProvider extensions) {
			gm.storeController = controller;
		}

		// Paid: the item unlocks.
		public UnityEngine.Purchasing.PurchaseProcessingResult ProcessPurchase(UnityEngine.Purchasing.PurchaseEventArgs e) {
			UpgradeManager.Instance.ConfirmIAPPurchase(e.purchasedProduct.definition.id);
			return UnityEngine.Purchasing.PurchaseProcessingResult.Complete;
		}

		public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, UnityEngine.Purchasing.PurchaseFailureReason reason) {
			MyDebug.Log("IAP not paid: " + PlayerPrefs.GetString("CurrentNonConsumable") + ", " + reason);
		}
	}
	#endregion

	#region perk effects
	// Passive effects, cleared by ResetPassiveItems.
	int extraTurbo;
	int fallDamage = 1;
	bool amok;

	public void setExtraTurbo(int amount) {
		extraTurbo = amount;
	}

	public void setFallDamage(int damage) {
		fallDamage = damage;
	}

	public void setAmok(bool status) {
		amok = status;
	}

	public void ResetPassiveItems() {
		extraTurbo = 0;
		fallDamage = 1;
		amok = false;
	}

	// The sidekick starts 10 m behind the player, where it follows.
	public void CreateHelper() {
		if (helper == null || playerTransform == null) {
			return;
		}
		Instantiate(helper, playerTransform.position - playerTransform.forward * 10f, playerTransform.rotation);
	}

	// The drone rides along with its target.
	public void CreateDrone(Transform target) {
		if (drone == null || target == null) {
			return;
		}
		Instantiate(drone, target);
	}

	// Whether the map being played is a test level, where the item box shows no power perk.
	public bool isTestLevel() {
		return isTestLevel(PlayerPrefs.GetString("CurrentLevel"));
	}
	#endregion

	#region level state
	Transform playerTransform;	// the player's car, null while there is none
	Vector3 playerPos;			// where the player's car was last seen
	bool gameStarted;
	bool gameOver;
	bool chase;
	bool prohibited;
	bool turboBoost;

	public Transform getPlayerTransform() {
		return playerTransform;
	}

	public Vector3 getPlayerCurrentPos() {
		if (playerTransform != null) {
			playerPos = playerTransform.position;
		}
		return playerPos;
	}

	public bool isGameStarted() {
		return gameStarted;
	}

	public bool isGameOver() {
		return gameOver;
	}

	public bool getChaseStatus() {
		return chase;
	}

	public bool isProhibited() {
		return prohibited;
	}

	// The turbo button: on from the touch button, off when braking.
	public void TurboBoost(bool status) {
		turboBoost = status;
	}

	public bool getTurboBoost() {
		return turboBoost;
	}

	// Stops what runs in time: the unpause wait and bullet time. Time runs at the regular speed.
	public void Abort() {
		StopAllCoroutines();
		bulletTime = false;
		ForceUnPause();
	}

	// Leaving the map: its state goes.
	public void ExitMap() {
		playerTransform = null;
		gameStarted = false;
		gameOver = false;
		chase = false;
		prohibited = false;
		turboBoost = false;
		photoMode = false;
		totalReward = 0;
	}

	public void RetryPressed() {
		Abort();
		ExitMap();
	}

	/// <summary>
	/// A floating text: a copy of guiText at paikka for guiTextTime seconds. With gui set the place
	/// is taken from the GUI camera, and an x of -9999 stands for the camera's own x. The id and
	/// the fourth argument are not used.
	/// </summary>
	public void myGUIString(int id, string teksti, Vector3 paikka, bool option, bool gui) {
		if (guiText == null) {
			return;
		}
		GameObject kamera = GameObject.Find("GUI_Camera");
		if (gui && kamera != null) {
			if (paikka.x == -9999) {
				paikka.x = 0;
			}
			paikka += kamera.transform.position;
		}
		GameObject go = Instantiate(guiText, paikka, Quaternion.identity);
		go.GetComponent<TextMesh>().text = teksti;
		Destroy(go, guiTextTime);
	}
	#endregion
}
