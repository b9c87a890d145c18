using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's persistent singleton: settings, time scale and pause, menu and loading state, map
/// selection and unlocks, the player's money, and the state of the level being played. Loader
/// creates it once from its prefab; a later copy destroys itself.
/// </summary>
public class GameManager : MonoBehaviour {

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
		if (PlayerPrefs.HasKey("JourneyBook")) {
			journeyBook = JsonUtility.FromJson<JourneyBook>(PlayerPrefs.GetString("JourneyBook"));
		}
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

	// Photo mode, from the pause menu: play stays frozen while the HUD hides (ToggleComponent,
	// CameraDirector, GUIManagerCS); leaving photo mode unpauses.
	public void EnterPhotoMode() {
		photoMode = true;
		if (!isPaused) {
			Pause();
		}
	}

	public void ExitPhotoMode() {
		if (photoMode && isPaused) {
			Pause();
		}
		photoMode = false;
	}

	public bool takingPhoto() {
		return photoMode;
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

	// Set on the prefab.
	public GameObject[] vehicles;			// the player's cars, in UpgradeManager's car order
	public GameObject shockwave;			// the shockwave mod's blast
	public GameObject flameBullet;			// left where a bullet lands while bullets burn
	public float turboTime = 2f;			// seconds of turbo for each turbo step of the car
	public float turboRechargeTime = 6f;	// seconds from an empty turbo to a full one
	public float nudgePower = 1f;
	public float maximumVelocityForNudge = 5f;
	public float healthBonusPercent = 0.5f;	// the share of the missing HP that a percentual heal gives
	public float screenShake = 0.2f;		// the camera's jolt for each HP lost
	public float resultCountTime = 2f;		// real seconds the results count the round's reward

	// Set by the level's heist, police and compass.
	public GameObject heistGoal;
	public bool playerCarPopulated;			// the crew rides in the player's car
	public string currentClosest = string.Empty;	// the compass target's name

	GameObject[] spawnSpots;
	Vector3 trackedPos;		// the player's last place on the ground, where an extra life starts
	Rigidbody playerRB;
	int playerHP;
	bool playerVisible = true;
	bool drowned;
	bool extraLifeUsed;
	bool turbo;
	float turboCharge = 1f;
	float chaseStart;
	float resultsShown;
	int thisRoundExperience;
	bool heistEnd, warned, timerWorking, fireBullets;
	bool helicopterAlerted, helicopterOnSight;
	bool healthBonus, pointHeal, percentualHeal, healthRestore;
	int healthBonusPoint;
	int currentMoney;			// the loot in the car, not yet delivered
	float multiplier = 1f;
	float policeArrestPercent;
	int compassDir = 1;			// 1: the loot or the goal, 2: the exit
	Vector2 aim;
	Vector3 mouseAim;
	Vector3 mouseHit;
	bool mouseHitting;
	List<GameObject> robberySpots = new List<GameObject>();
	List<MoneySpawnpoint> robberyScripts = new List<MoneySpawnpoint>();

	/// <summary>
	/// A level starts (PlayerSpawn2): a new round in the Playing phase, with a full turbo, the
	/// extra life unused, no perks, the level's robbery spots and the start music.
	/// </summary>
	public void GameStart() {
		gameStarted = true;
		gameOver = false;
		chase = false;
		drowned = false;
		extraLifeUsed = false;
		heistEnd = false;
		turbo = false;
		turboBoost = false;
		turboCharge = 1f;
		currentMoney = 0;
		multiplier = 1f;
		thisRoundExperience = 0;
		tutorialHints = 0;
		currentPhase = GamePhase.Playing;
		robberySpots = new List<GameObject>(GameObject.FindGameObjectsWithTag("ScoreSpawnpoint"));
		robberyScripts = robberySpots.ConvertAll(spot => spot.GetComponent<MoneySpawnpoint>());
		HeistStart();
		CombatStart();
		// The perks of the last round end; the deck is shuffled again.
		UpgradeManager.Instance.ResetRound();
		UpgradeManager.Instance.ResetItems();
		if (SoundManager.Instance != null) {
			SoundManager.Instance.GameStart();
		}
	}

	void Update() {
		if (!gameStarted || gameOver) {
			return;
		}
		// The tutorial's first three hints, on driving and robbing, follow each other from the start.
		if (tutorialHints < 3 && Tutoriaali.Instance != null && !Tutoriaali.Instance.getPauseStatus()) {
			TutorialHint();
		}
		if (GamepadManager.Instance != null && GamepadManager.Instance.TurboBoostWasPressed()) {
			TurboBoost(true);
		}
		// The turbo burns for turboTime a turbo step of the car (the turbo perk adds steps) and
		// charges again while it is off.
		if (turbo) {
			turboCharge -= Time.deltaTime / (turboTime * (UpgradeManager.Instance.getCVTurbo() + extraTurbo));
			if (turboCharge <= 0f) {
				turboCharge = 0f;
				TurboBoost(false);
			}
		} else {
			turboCharge = Mathf.Clamp01(turboCharge + Time.deltaTime / turboRechargeTime);
		}
		Arrest();
	}

	public void RegisterSpawnspots(GameObject[] spots) {
		spawnSpots = spots;
	}

	// The chosen car of the garage.
	public int getVehicle(int playerID) {
		return UpgradeManager.Instance.getMyCarID();
	}

	public int getVehicleCount() {
		return vehicles.Length;
	}

	// The new car gets the chosen car's hitpoints (PC.LoadCar).
	public void CachePlayer(GameObject car) {
		playerTransform = car.transform;
		playerRB = car.GetComponent<Rigidbody>();
		car.SendMessage("LoadCar", SendMessageOptions.DontRequireReceiver);
	}

	public void CachePlayerSpawnSpot(Vector3 position, Quaternion rotation) {
		trackedPos = position;
	}

	public void RemoveCurrentPlayer() {
		Destroy(playerTransform.gameObject);
	}

	// PC reports where its car is on the ground, once a second.
	public void TrackPlayer(Vector3 position) {
		trackedPos = position;
	}

	public Vector3 getSpawnPos(float height) {
		return trackedPos + Vector3.up * height;
	}

	public Vector3 getPlayerVelocity() {
		return playerRB.velocity;
	}

	// km/h, as the HUD shows it.
	public int getPlayerMagnitude() {
		return Mathf.RoundToInt(playerRB.velocity.magnitude * 3.6f);
	}

	public void PlayerVisibility(bool status) {
		playerVisible = status;
	}

	public bool getPlayerVisibility() {
		return playerVisible;
	}

	// ---- the player's health ----
	public void PlayerHealth(int hp) {
		playerHP = hp;
	}

	public int getPlayerHP() {
		return playerHP;
	}

	public int getCurrentHP() {
		return playerHP;
	}

	public int getCurrentMaxHP() {
		return UpgradeManager.Instance.getMaxHP();
	}

	public bool isPlayerHealthMaxed() {
		return playerHP >= getCurrentMaxHP();
	}

	public float getHealthPercent() {
		return (float)playerHP / getCurrentMaxHP();
	}

	public string strHealth() {
		return playerHP + "/" + getCurrentMaxHP();
	}

	// Heals asked for by the level; PC clears each one as it heals.
	public bool getHealthBonus() {
		return healthBonus;
	}

	public void setHealthBonus(bool status) {
		healthBonus = status;
	}

	public bool getPointHeal() {
		return pointHeal;
	}

	public void setPointHeal(bool status, int amount) {
		pointHeal = status;
		healthBonusPoint = amount;
	}

	public int getHealthBonusPoint() {
		return healthBonusPoint;
	}

	public bool getPercentualHeal() {
		return percentualHeal;
	}

	public void setPercentualHeal(bool status) {
		percentualHeal = status;
	}

	public float getHealthBonusPercent() {
		return healthBonusPercent;
	}

	public bool getHealthRestore() {
		return healthRestore;
	}

	public void setHealthRestore(bool status) {
		healthRestore = status;
	}

	// While the heist's end is reached, PC heals the car.
	public bool getHeistEnd() {
		return heistEnd;
	}

	// A hit flashes the camera effects and jolts the camera by the HP lost.
	public void ColorDamage() {
		GameObject cfx = GameObject.Find("Camera_FX");
		if (cfx != null) {
			cfx.SendMessage("Snadi");
		}
	}

	public void ScreenShake(int amount) {
		Camera.main.transform.position += (Vector3)Random.insideUnitCircle * amount * screenShake;
	}

	// One extra life a round, while the perk in slot 4 (kept by ResetItemsExceptExtraLife) is on.
	public int getExtraLife() {
		return UpgradeManager.Instance.isItemActive(4) && !extraLifeUsed ? 1 : 0;
	}

	public void useExtraLife() {
		extraLifeUsed = true;
		drowned = false;
	}

	public bool isExtraLifeUsed() {
		return extraLifeUsed;
	}

	// ---- turbo, nudge and aim ----
	// PC: the turbo is in use this frame.
	public void setTurbo(bool status) {
		turbo = status;
		if (status && SoundManager.Instance != null) {
			SoundManager.Instance.UseNitro();
		}
	}

	public bool getTurbo() {
		return turbo;
	}

	public float getTurboPercent() {
		return turboCharge;
	}

	public float getBoostPercent() {
		return turboCharge;
	}

	public float getNudgePower() {
		return nudgePower;
	}

	public float getMaximumVelocityForNudge() {
		return maximumVelocityForNudge;
	}

	public void PlayerAim(float x, float y) {
		aim = new Vector2(x, y);
	}

	public void PlayerMouseAim(Vector3 direction) {
		mouseAim = direction;
	}

	public void setMouseHit(Vector3 point) {
		mouseHit = point;
		mouseHitting = true;
	}

	public void setMouseHit(bool status) {
		mouseHitting = status;
	}

	public bool getFireBullets() {
		return fireBullets;
	}

	// ---- chase, helicopters, heist and compass ----
	// The cops are onto the player (NPC, Breakable): the chase and its music start once.
	public void AlertCops() {
		if (chase) {
			return;
		}
		chase = true;
		chaseStart = Time.time;
		if (SoundManager.Instance != null) {
			SoundManager.Instance.ChasePhase();
		}
	}

	// The chase's time, as m:ss.
	public string formattedTime() {
		int seconds = (int)(Time.time - chaseStart);
		return seconds / 60 + ":" + (seconds % 60).ToString("00");
	}

	public float getPoliceArrestPercent() {
		return policeArrestPercent;
	}

	public bool isWarned() {
		return warned;
	}

	public bool isHelicopterAlerted() {
		return helicopterAlerted;
	}

	public void AlertHelicopters(bool status) {
		helicopterAlerted = status;
	}

	public void HelicopterOnSight(bool status) {
		helicopterOnSight = status;
	}

	public bool isHelicopterOnSight() {
		return helicopterOnSight;
	}

	// The robbery spots and their scripts share indices.
	public List<GameObject> getRobberySpot() {
		return robberySpots;
	}

	public List<MoneySpawnpoint> getRobberyScript() {
		return robberyScripts;
	}

	public int getCurrentMoneyBagLocations() {
		return robberyScripts.Count;
	}

	// The robberies whose crew reached the goal.
	public int getCurrentMoneyBags() {
		return moneyBags;
	}

	public bool AllBagsCollected() {
		return getCurrentMoneyBags() >= getCurrentMoneyBagLocations();
	}

	public bool TimerWorking() {
		return timerWorking;
	}

	public bool isCompassActive() {
		return PlayerPrefsX.GetBool("CompassToggle");
	}

	public int getCompassDir() {
		return compassDir;
	}

	public string getTargetPlaceName() {
		return currentClosest;
	}

	public string getTargetPlaceNameClean() {
		return currentClosest;
	}

	public string strMoney() {
		return "$" + currentMoney;
	}

	public float getMultiplier() {
		return multiplier;
	}

	public string strMultiplier() {
		return "x" + multiplier;
	}

	// ---- game over and results ----
	public bool isPlayerDrowned() {
		return drowned;
	}

	// Below the level's kill height (KillPlayerBelowThis): the car's hitpoints go, and PC decides.
	// After ExitMap there is no car, and the map's last checks do nothing.
	public void KillPlayer() {
		if (playerTransform == null) { return; }
		drowned = true;
		playerTransform.GetComponent<Hitpoints>().Kill();
	}

	/// <summary>
	/// The player's car is wrecked (PC): the game is over. The round's reward counts as its
	/// experience and may be the map's record; a tutorial hint still showing ends. The game-over
	/// sound and the busted music play while the music fades.
	/// </summary>
	public void CarCrash() {
		gameOver = true;
		currentPhase = GamePhase.GameOverPhaseOne;
		TurboBoost(false);
		thisRoundExperience = totalReward;
		PlayerPrefs.SetInt("nExperience", PlayerPrefs.GetInt("nExperience") + thisRoundExperience);
		ReportRoundScore();
		ChallengeManager.Instance.NewScore(MySceneLoader.loadedLevelName(), totalReward);
		if (Tutoriaali.Instance != null) {
			Tutoriaali.Instance.EndPhase();
		}
		if (SoundManager.Instance != null) {
			SoundManager.Instance.GameOver();
			SoundManager.Instance.StopMusic();
			SoundManager.Instance.PlayBustedMusic();
		}
	}

	/// <summary>
	/// From the game-over screen to the results (ButtonBusted): the round's reward is counted for
	/// resultCountTime real seconds. Then the count ends as a retry press ends it early
	/// (NaviManager.Retry): the prize sound plays and the reward shows.
	/// </summary>
	public void ViewResults() {
		currentPhase = GamePhase.GameOverPhaseTwo;
		resultsShown = Time.realtimeSinceStartup;
		NaviManager.Instance.CounterAnimationPhase(true);
		StartCoroutine(CountReward());
	}

	IEnumerator CountReward() {
		yield return new WaitForSecondsRealtime(resultCountTime);
		if (NaviManager.Instance.getCounterAnimationStatus()) {
			NaviManager.Instance.Retry();
		}
	}

	public int getThisRoundExperience() {
		return thisRoundExperience;
	}

	public string strXp() {
		return PlayerPrefs.GetInt("nExperience") + "XP";
	}

	// The experience's way through the current trophy level, now and before this round.
	public float getXpPercent() {
		return XpFraction(PlayerPrefs.GetInt("nExperience"));
	}

	public float getRelativeXpPercent() {
		return XpFraction(PlayerPrefs.GetInt("nExperience") - thisRoundExperience);
	}

	// The results' count, from 0 to 1.
	public float getXpAnimPercent() {
		return Mathf.Clamp01((Time.realtimeSinceStartup - resultsShown) / resultCountTime);
	}

	float XpFraction(int xp) {
		int level = UpgradeManager.Instance.getCurrentTrophyLevel();
		float from = UpgradeManager.Instance.getXPForTrophyLevel(level);
		float to = UpgradeManager.Instance.getXPForTrophyLevel(level + 1);
		return to > from ? Mathf.Clamp01((xp - from) / (to - from)) : 1f;
	}

	public float getCurrentTimeScale() {
		if (isPaused) {
			return 0f;
		}
		return bulletTime ? bulletTimeScale : regularTimeScale;
	}
	#endregion

	#region heist
	// The robbery spots, the crew, the money and the getaway goal.
	int crew;			// the robbers in the player's car
	int moneyBags;		// the robberies delivered to their goal

	// The player's car, from which the robbers flee at the goal.
	public Transform player {
		get { return playerTransform; }
	}

	// A new round: no crew, no goal, nothing delivered.
	void HeistStart() {
		crew = 0;
		moneyBags = 0;
		playerCarPopulated = false;
		heistGoal = null;
	}

	/// <summary>
	/// A robbery spot is robbed (MoneySpawnpoint): its crew boards, and its goal is where the
	/// getaway ends. The healing of the last getaway's end stops.
	/// </summary>
	public void Robbery(MoneySpawnpoint spot) {
		crew = spot.crew;
		playerCarPopulated = true;
		heistGoal = spot.goal;
		heistEnd = false;
		JourneyStart(spot.name);
		TutorialHint();
		if (SoundManager.Instance != null) {
			SoundManager.Instance.RobbedMoney();
			SoundManager.Instance.GetawaySpeech(0);
		}
	}

	public int getCrewCount() {
		return crew;
	}

	// A money pickup reached the car (MoneyReceiver): the loot grows.
	public void GotMoney(int amount) {
		currentMoney += amount;
		if (SoundManager.Instance != null) {
			SoundManager.Instance.CollectedMoney();
		}
	}

	// A civilian died (CivilianDeath): the loot shrinks, down to nothing.
	public void MoneyLoss(int amount) {
		currentMoney = Mathf.Max(0, currentMoney - amount);
	}

	/// <summary>
	/// With true the crew has reached the goal (HeistGoal): the loot times the multiplier goes to
	/// the stash and into the round's reward, the robbery counts as delivered, the multiplier grows
	/// by a half for the next one and the crew leaves the car. The car heals while the end lasts,
	/// until the next robbery.
	/// </summary>
	public void GetawayEnd(bool status) {
		heistEnd = status;
		if (!status) {
			return;
		}
		RewardPlayer(Mathf.RoundToInt(currentMoney * multiplier));
		currentMoney = 0;
		moneyBags++;
		RecordJourney(heistGoal.name);
		multiplier += 0.5f;
		TutorialHint();
		crew = 0;
		playerCarPopulated = false;
		if (SoundManager.Instance != null) {
			SoundManager.Instance.GetawaySpeech(2);
		}
	}

	public string strUnfinishedRobberies() {
		return (getCurrentMoneyBagLocations() - getCurrentMoneyBags()) + " ROBBERIES LEFT";
	}

	// The compass shown or not (CompassHome), as the compass setting.
	public void Compass(bool status) {
		PlayerPrefsX.SetBool("CompassToggle", status);
	}

	// A map's special task is done (HotelBall, JumpOverRiver): it is saved as "<map>_task<id>" and
	// told on screen.
	public void SpecialTaskDone(string mapName, int taskID) {
		PlayerPrefsX.SetBool(mapName + "_task" + taskID, true);
		myGUIString(0, "TASK DONE!", new Vector3(-9999, 2f, 0f), false, true);
	}
	#endregion

	#region combat
	// The player's weapons, the police waves, the helicopter.
	// Set on the prefab.
	public bool doDebug;					// NPC's debug cube and path figures
	public GameObject[] enemyBullets;		// the police guns' bullets, by GunControl.gunType
	public GameObject enemyDamage;			// where a police laser hits
	public float waveTime = 30f;			// seconds of chase a wave
	public float npcFireRate = 1f;			// seconds between a police gun's shots at wave 0
	public float npcFireRateStep = 0.03f;	// and this much less each wave
	public float helicopterFireRate = 0.3f;
	public float helicopterDuration = 40f;	// seconds a helicopter flies before it goes home

	bool raiders;

	// The chase's wave: 1 when it starts, one more each waveTime seconds; 0 before the chase.
	public int getCurrentWave() {
		return chase ? 1 + (int)((Time.time - chaseStart) / waveTime) : 0;
	}

	// The raiders wake (Breakable's alarm) and stay awake for the round.
	public void AlertRaiders() {
		raiders = true;
	}

	public bool getRaidersStatus() {
		return raiders;
	}

	// Set on the prefab.
	public int enemiesPerWave = 3;		// the police cars a wave may have on the map: this many more each wave
	public int maxEnemies = 20;			// and never more than this
	public float arrestDistance = 8f;	// the cops this near the stopped player arrest it
	public float arrestSpeed = 2f;		// m/s: a slower player is stopped
	public float arrestTime = 4f;		// seconds one cop takes to arrest; more cops take less

	// A new round: the raiders sleep, the helicopters are home, nobody is being arrested.
	void CombatStart() {
		raiders = false;
		policeArrestPercent = 0f;
		RetreatHelicopters();
	}

	// SpawnerCS spawns no more police while the wave's cars are on the map.
	public bool maxEnemyCountReached() {
		return CopsNear(Mathf.Infinity) >= Mathf.Clamp(getCurrentWave() * enemiesPerWave, 0, maxEnemies);
	}

	// The police cars awake on the map, not wrecked, within the distance of the player.
	int CopsNear(float distance) {
		int count = 0;
		foreach (NPC npc in FindObjectsOfType<NPC>()) {
			if (npc.npcType == NPC.NPCType.Cop && !npc.sleeping && !npc.carCtrl.isCrashed() && Vector3.Distance(npc.transform.position, getPlayerCurrentPos()) < distance) {
				count++;
			}
		}
		return count;
	}

	// In a chase the cops near the stopped player arrest it, the quicker the more they are; driving
	// on lets the arrest fall back. A full arrest is busted: the game is over.
	void Arrest() {
		if (!chase || playerRB == null) {
			return;
		}
		int cops = playerRB.velocity.magnitude < arrestSpeed ? CopsNear(arrestDistance) : 0;
		policeArrestPercent = Mathf.Clamp01(policeArrestPercent + (cops > 0 ? cops : -1) * Time.deltaTime / arrestTime);
		if (policeArrestPercent >= 1f) {
			myGUIString(0, "BUSTED!", new Vector3(-9999, 2f, 0f), false, true);
			CarCrash();
		}
	}

	// The police guns shoot faster each wave (GunControl keeps its own fastest rate).
	public float getNPCFireRate() {
		return npcFireRate - getCurrentWave() * npcFireRateStep;
	}

	public float getHelicopterFireRate() {
		return helicopterFireRate;
	}

	public GameObject getEnemyBullet(int gunType) {
		return enemyBullets[gunType];
	}

	public GameObject getEnemyDamage() {
		return enemyDamage;
	}

	public float getHelicopterDuration() {
		return helicopterDuration;
	}

	// The helicopters go home (their flight time is up, or one was shot down).
	public void RetreatHelicopters() {
		helicopterAlerted = false;
		helicopterOnSight = false;
	}
	#endregion

	#region weapons and damage
	// The player's gun: the weapon of the car chosen in the garage fires toward the aim.
	// Set on the prefab.
	public float[] weaponFireRates;			// seconds between shots, by UpgradeManager's weapon index
	public float aimDeadZone = 0.15f;		// the right stick's dead zone
	public float maxGunTemperature = 1.7f;	// the gun stops at this heat and cools down to nothing
	public float gunOverheatingSpeed = 1.15f;
	public float gunCoolingSpeed = 0.95f;

	float nextShot;
	float gunTemperature;
	bool gunCoolingDown;

	// The mouse button is held on something (PC): a thrown grenade does not aim by itself then.
	public bool getMouseHit() {
		return mouseHitting;
	}

	// The helicopter that the missiles follow (Grenade), null while there is none.
	public Transform getHelicopter() {
		Helicopter helicopter = FindObjectOfType<Helicopter>();
		return helicopter != null ? helicopter.transform : null;
	}

	/// <summary>
	/// After PC has read the aim this frame: while the player aims (the right stick, or the mouse
	/// held on the ground, PlayerAim(1, 1)) the gun heats and fires the chosen weapon's bullet from
	/// BulletPooler, from above the car toward the mouse's point or the stick's direction, once
	/// its rate (the fast fire perk shortens it) allows. At its highest heat it cools down to
	/// nothing before it fires again.
	/// </summary>
	void LateUpdate() {
		if (!gameStarted || gameOver || isPaused || photoMode || playerTransform == null) {
			return;
		}
		bool aiming = aim.magnitude > aimDeadZone;
		GunHeating(aiming);
		if (!aiming || gunCoolingDown || Time.time < nextShot || BulletPooler.current == null) {
			return;
		}
		int weapon = UpgradeManager.Instance.getCurrentWeapon();
		GameObject bullet = BulletPooler.current.getBullet(weapon);
		if (bullet == null) {
			return;
		}
		Vector3 direction = mouseHitting ? mouseAim : new Vector3(aim.x, 0f, aim.y);
		bullet.transform.position = playerTransform.position + Vector3.up;
		bullet.transform.rotation = Quaternion.LookRotation(direction);
		IgnoreMaster ignore = bullet.GetComponent<IgnoreMaster>();
		if (ignore != null) {
			ignore.SetMaster(playerTransform);
		}
		bullet.SetActive(true);
		nextShot = Time.time + weaponFireRates[weapon] * UpgradeManager.Instance.getRateOfFire();
	}

	void GunHeating(bool firing) {
		if (firing && !gunCoolingDown) {
			gunTemperature += Time.deltaTime * gunOverheatingSpeed;
		} else {
			gunTemperature -= Time.deltaTime * gunCoolingSpeed;
		}
		if (gunTemperature > maxGunTemperature) {
			gunTemperature = maxGunTemperature;
			gunCoolingDown = true;
		}
		if (gunTemperature <= 0f) {
			gunTemperature = 0f;
			gunCoolingDown = false;
		}
	}
	#endregion

	#region traffic and skins
	// The textures of the cars and people, set on the prefab; the car paints are textures.
	public Texture2D[] copTextures;			// the police cars' paints
	public Texture2D[] humanTextures;		// the pedestrians' clothes
	public Texture2D[] humanRobberTextures;	// the robbers' clothes

	public Texture2D getRandomTexture() {
		return textures[Random.Range(0, textures.Length)];
	}

	public Texture2D getRandomCopTexture() {
		return copTextures[Random.Range(0, copTextures.Length)];
	}

	public Texture2D getTexture(int id) {
		return textures[id];
	}

	public Texture2D getRandomHumanRobberTexture() {
		return humanRobberTextures[Random.Range(0, humanRobberTextures.Length)];
	}

	public Texture2D getRandomHumanTexture() {
		return humanTextures[Random.Range(0, humanTextures.Length)];
	}

	// The paint chosen in the garage for the player's car.
	public Texture2D getPlayerTexture() {
		return textures[UpgradeManager.Instance.getCurrentVehiclePaint()];
	}
	#endregion

	#region leaderboards, ads and debug
	// The player's name on the boards (LeaderboardScore tints the player's own row).
	public string getPlayerName() {
		return Social.localUser.userName;
	}

	// Seconds as m:ss.ss (LeaderboardScore's time boards).
	public string formattedTime(float seconds) {
		return (int)(seconds / 60f) + ":" + (seconds % 60f).ToString("00.00", System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The round is over: its reward goes on the map's board, "reward_&lt;map&gt;", and GPManager
	/// looks up the rank it got there ("reward_&lt;map&gt;_rank").
	/// </summary>
	void ReportRoundScore() {
		if (GPManager.Instance == null) {
			return;
		}
		string board = "reward_" + MySceneLoader.loadedLevelName();
		GPManager.Instance.ReportScore(board, totalReward);
		GPManager.Instance.LoadRank(board);
	}

	/// <summary>
	/// A rewarded video was watched at game over (MainosManager): the wrecked car comes back where
	/// it last drove and the round goes on. It is the round's extra life, so it comes once a round,
	/// and the experience the game over gave is taken back until the round really ends.
	/// </summary>
	public void Revive() {
		if (!gameOver || extraLifeUsed) {
			return;
		}
		useExtraLife();
		gameOver = false;
		currentPhase = GamePhase.Playing;
		PlayerPrefs.SetInt("nExperience", PlayerPrefs.GetInt("nExperience") - thisRoundExperience);
		thisRoundExperience = 0;
		// PlayerSpawn2 brings a new car above the wreck, which is first put back on the ground it
		// last drove on (a car that fell is below the level).
		playerTransform.position = getSpawnPos(0f);
		FindObjectOfType<PlayerSpawn2>().SendMessage("ExtraLife");
		if (SoundManager.Instance != null) {
			SoundManager.Instance.PlaySingle(SoundManager.Instance.extraLifeSFX);
			SoundManager.Instance.ContinueMusic();
		}
	}
	#endregion

	#region progression, tutorial and photo mode
	// The journey book, saved as "JourneyBook": a Journey for each route driven (map, robbery spot
	// and goal), its time from the robbery to the goal.
	JourneyBook journeyBook = new JourneyBook();
	string journeyStart;
	float journeyStartTime;
	int tutorialHints;	// the tutorial's hints given this round

	public string getJourneyData() {
		return journeyBook.getData();
	}

	void JourneyStart(string spot) {
		journeyStart = spot;
		journeyStartTime = Time.time;
	}

	/// <summary>
	/// A getaway reached its goal: the route is driven once more, and a faster time replaces its
	/// entry. The map's time record is its fastest getaway; with every robbery delivered the map
	/// is complete.
	/// </summary>
	void RecordJourney(string goal) {
		string map = MySceneLoader.loadedLevelName();
		Journey journey = new Journey(map, UpgradeManager.Instance.getCarName(getVehicle(0)), journeyStart, goal, Time.time - journeyStartTime);
		int i = journeyBook.findEntryKey(journey.getKey());
		if (journeyBook.getEntry(i) == null) {
			journeyBook.AddEntry(journey);
		} else if (journey.getTime() < journeyBook.getTime(i)) {
			journeyBook.UpdateEntry(i, journey);
		} else {
			journeyBook.getEntry(i).setDriveCount(journeyBook.getEntry(i).getDriveCount() + 1);
		}
		PlayerPrefs.SetString("JourneyBook", JsonUtility.ToJson(journeyBook));
		ChallengeManager.Instance.NewTime(map, journey.getTime());
		if (AllBagsCollected()) {
			PlayerPrefsX.SetBool(map + "_complete", true);
		}
	}

	// StatsBrowse's page of a map.
	public string getMapStats(string mapName) {
		int drives = 0;
		foreach (Journey journey in journeyBook.myJourneyBook.FindAll(j => j.mapName == mapName.ToUpper())) {
			drives += journey.getDriveCount();
		}
		return "getaways: " + drives + "\nfastest: " + ChallengeManager.Instance.TimeRecord(mapName) + "s\nbest round: $" +
			ChallengeManager.Instance.ScoreRecord(mapName) + "\n" + (getCompleteStatus(mapName) ? "all robbed" : "robberies left");
	}

	// The stages in order, the last one round to the first; a map that is no stage goes to the first.
	public string getNextMapName(string mapName, bool next) {
		int i = System.Array.IndexOf(mapNames, mapName);
		return i < 0 ? mapNames[0] : mapNames[(i + (next ? 1 : mapNames.Length - 1)) % mapNames.Length];
	}

	// The first run lasts until the tutorial map is complete (FirstRunOnly).
	public bool isFirstRunDone() {
		return getCompleteStatus("tutorial");
	}

	// The tutorial map's Tutoriaali gives its next hint, seven in a round: the driving, the robbery,
	// the goal, the second robbery and goal. Where the player opted out (freeride) once the tutorial
	// was complete, it ends itself at its start and gives none (it goes at the frame's end).
	void TutorialHint() {
		if (Tutoriaali.Instance != null && tutorialHints < 7 && !(isFirstRunDone() && isOmegaMan())) {
			tutorialHints++;
			Tutoriaali.Instance.NextPhase();
		}
	}
	#endregion
}
