using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using System.Linq;


/// <summary>
/// Singleton that persists across scenes. It holds the car roster, built from the parallel per-car
/// arrays below, along with the map and car shop, the IAP SKU lookup, weapons, mods, the timed perk
/// deck, trophy ranks and the list of affordable purchases.
/// </summary>
public class UpgradeManager : MonoBehaviour
{
	// This script handles cars and money

	public static UpgradeManager Instance = null;

	public string currentVehicleName;
	int currentVehicleIndex;

	int currentWeapon;
	int currentPerk;

	public GameObject purchaseFeedback;
	public AudioClip noCanDoSFX;
	public bool debug = false;

	int cachedIndex;
	bool[] activeItems;
	float[] itemWoreOutTime;
	bool[] powerfulItems;
	List<string> itemList;
	float lastUsed;
	bool valuesChanged;
	bool lukko;

	public Dictionary<string, Vehicle> vehicles = new Dictionary<string, Vehicle>();

	string[] carDescription = {
		/*0*/"GOES FROM A TO B.\nDECENT ENGINE,\nPRETTY GOOD HANDLING.",
		/*1*/"RIDES STEADY AND\nCAN TAKE A BEATING.\nNOT FOR THE HASTY DRIVERS.",
		/*2*/"EASY TO DRIVE,\nMODERATE SPEED.\nFOUR WHEELS AND\nSTEERING WHEEL.",
		/*3*/"WANT A STEADY DRIVE\nAND SOMETHING\nFASTER THAN THE VAN?",
		/*4*/"THIS IS FAST.\nCAN ALSO BE\nTOO FAST.",
		/*5*/"BEEFY ON ALL AREAS,\nCAN'T GO WRONG\nWITH THIS.",
		/*6*/"LIKE THE VAN BUT\nSMALLER AND FASTER.",
		/*7*/"SMALL AND NIMBLE.\nVERY CHEAP TO UPGRADE!",
		/*8*/"IF OFFROAD IS YOUR THING,\nTHIS IS YOUR CHOICE.",
		/*9*/"LOOKING FOR A FASTER\nSEDAN AND CAN LOSE\nA BIT OF ARMOR?",
		/*10*/"GOES FAST AND IS\nNIMBLE BUT NOT AT\nTHE SAME TIME.",
		/*11*/"BOXY AND SAFE,\nPLENTY OF SPACE\nFOR LUGGAGE.",
		/*12*/"VERY NIMBLE FOR A TRUCK\nIF YOU DON’T GO TOO FAST.\nVERY GOOD ARMOR.",
		/*13*/"WEAK ON GUNS,\nGOOD ON OFFROAD\nGETAWAYS.",
		/*14*/"WANT A FAST CAR BUT\nDON’T LIKE THE SPORT?\nTRY THIS ONE.",
		/*15*/"BIGGEST OF THEM ALL.\nIF FIGHTING IS YOUR THING\nINSTEAD OF RUNNING AWAY.",
		/*16*/"WHY YOU SAY IT'S UGLY?\nIT'S AN AWESOME\nPARTY MOBILE!",
		/*17*/"HANDLES WELL,\nSTYLISH DESIGN,\nMODERATELY CHEAP!",
		/*18*/"GOES FAST AND PACKS GUNS\nBUT IS PRETTY FRAGILE AND\nTHE PARTS COST A FORTUNE.",
		/*19*/"MUSCLE'S LITTLE BROTHER,\nGOOD ON ALL AREAS.",
		/*20*/"ANOTHER ALLROUNDER,\nGOOD ALTERNATIVE\nFOR THE BIRD.",
		/*21*/"THIS IS A HEAVY SHIP.\nPERFECT FOR LONG CRUISING\nTRIPS IN THE CITY.",
		/*22*/"WITH ALL OF US\nIN THE BACK SEAT,\nWHO IS DRIVING?",
		/*23*/"IT'S BOTH STYLISH\nAND TRUSTWORTHY COMPANION.",
		/*24*/"CUSTOM BUILT,\nFAST, BOXY.\nWHAT MORE YOU WANT?",
		/*25*/"KING OF THE ROAD SAYS\nYOU MOVE TOO SLOW!",
		};
		

	string[] mapNames = { "DESERT", "WINTER", "PEAKS", "DTROIT", "VEGAS"};



	/// <summary>
	/// Every per-car array (prices, turbo, speed, HP, weapon, purchased, multiplier, descriptions)
	/// is indexed by position in this array, so all of them need 26 entries in the same order. A
	/// duplicate name would be skipped by the dictionary checks.
	/// </summary>
	string[] carNames = {
		"轿车", "货车",  "拾荒车",
		"大佬车", "运动车", "肌肉车",
		"轻货车", "杨斯特","野兽",
		"破坏者","愤怒者", "囚车",
		"大卡车", "卡丁车",  "法国车",
		"重型货车", "酷比", "卡洛斯", "邦尼", 
		"伯德", "巨鲸","艾斯维尔","弗莱克巴士",
		"骆驼", "流浪者","路障" 
		};
	
	int[] carPrices = {0, 0, 115000, 115000, 232000, 232000, 232000, 115000, 486000, 115000, 232000, 115000, 486000, 486000, 115000, 486000, 115000, 115000, 486000, 115000, 232000, 486000, 486000, 486000, 486000, 973000};
	int[] myTurbo = {1, 1,1,1,1,1,1,2,2,1,2,1,1,3,2,2,1,2,3,2,2,2,2,2,2,4};
	int[] mySpeed = {108, 99,106,110,120,114,106,104,105,107,120,107,101,116,118,99,103,108,104,119,118,116,110,117,112,116};
	int[] myHP = {3, 4,3,3,4,6,5,3,6,4,4,5,8,4,3,8,4,3,4,4,5,6,5,6,5,10};
	int[] myWeapon = {0, 0,1,9,9,0,1,9,1,9,9,1,2,6,9,2,9,1,6,0,0,1,2,1,6,4};
	bool[] purchased = {true, true,false,false,false,false,false,false,false,false,false,false,false,false,false,false,false,false,false,false,false,false,false,false,false,false};
	float[] priceMultiplier = {1.2f, 0.9f,1.3f,1f,2.16f,1.94f,0.79f,0.58f,3.93f,1.12f,2.45f,1.2f,0.97f,1.396f,2.11f,2.31f,1.412f,1.221f,6.421f,1.387f,1.487f,1.662f,1.23f,1.692f,4.643f,6.624f};
	
	
	string[] weaponNames = { "手枪", "猎枪", "机枪", "狙击枪", "手榴弹", "火箭筒","冲锋枪",
						    "短猎枪", "喷火器", "重型手枪","突击步枪","激光枪","镭射"};
	string[] weaponInfo = { " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", " "};
	int[] weaponPrices = { 0, 5300, 7300, 3900, 4200, 6800, 5900, 5100, 7200, 5400, 6000, 13500, 8000 };
	bool[] weaponPurchased = {true, false, false, false, false, false, false, false, false, false, false, false, false};
	
	int []currentWeaponMultiplayer = new int[4];		// multiplayer weapon # for players
		
	string[] modNames = { "None", "Bullet time", "Shockwave", "Mines", "Front Fire" };
	string[] modInfo = { " ", 
						"Use [" + "ACTION2" +  "] to activate slow motion", 
						"Use [" + "ACTION2" + "] to activate shockwave" , 
						"Use [" + "ACTION2" +  "] to drop a mine",
						"Hold [" + "ACTION2" +  "] to shoot forward" 
						};
	int[] modPrices = { 0, 5400, 6000, 5500, 8000 };
	float[] perkUseRate = {0f, 8f,   9f,  3f, 0.09f};
	bool[] perkPurchased = { true, false, false, false, false};
	bool[] usableMods = {false, true, true, true, true};
	float perkLifespan = 3600; //60 min
	
	bool[] levelPurchased = {true, false, false, false, false, false};	
	
	public Dictionary<string, ShopItem> shopItemList = new Dictionary<string, ShopItem>();
	public Dictionary<string, IAPItem> IAPItemList = new Dictionary<string, IAPItem>();
	List<PerkItem> perkItemList = new List<PerkItem>();
	List<PerkItem> perkDeckRandom = new List<PerkItem>();
	List<PerkItem> perkDeckInUse = new List<PerkItem>();	// Deck, but reordered and removing used items


	List<TrophyStep> TrophyStepit = new List<TrophyStep>();

	string activeDescription = string.Empty;

	float perkUseRateMultiplier = 1;

	int[] turboPrices = { 0, 1000, 2500, 6000, 15000, 28000, 40000, 76000, 94000, 120000 };
	int[] armorPrices = { 0, 1500, 2900, 7000, 11000, 18000, 35000, 60000, 90000, 120000 };
	int[] firepowerPrices = { 0, 1200, 2300, 5000, 19000, 31000, 39000, 80000, 95000, 120000 };
	int maxStep = 5;
	float rateOfFire = 1;
	public void setRateOfFire(float value){
		rateOfFire = value;
	}
	public float getRateOfFire(){
		return rateOfFire;
	}

	bool lastValue = true;
	int hinta = 999999;
	List<MoneyStep> stepit = new List<MoneyStep>();

	bool manualDeck = false;

	string upgradeNimi = string.Empty;

	void Awake()
	{
		if (Instance == null)
			Instance = this;
		else if (Instance != this)
			Destroy(gameObject);

		DontDestroyOnLoad(gameObject);

		CreateVehicles();
		SetupShop();





		// MakeDeck must run first, since ShuffleDeck copies perkItemList and ResetDeckInUse copies
		// the shuffled deck.
		MakeDeck();
		ShuffleDeck();
		ResetDeckInUse();


	}

	void ResetDeckInUse()
	{
		// Copy, so that RemoveAt in ActivateNextItem consumes this list and leaves the stored
		// shuffle intact for the next reset.
		perkDeckInUse = new List<PerkItem>(perkDeckRandom);
	}

	void UnlockAll(){
		UnlockAllCars();
		UnlockAllMods();
		UnlockAllWeapons();
	}

	public void ResetRound(){
		MyDebug.Log("UpgradeMan resets round");
		ShuffleDeck();
		ResetDeckInUse();
	}


	// Use this for initialization
	public void Start()
	{
		MyDebug.Log("UpgradeManager initialize");

			if(currentVehicleName.Length <1)
			{
				CurrentVehicle(0);
			}

		// Load reads the stored vehicle index, and Save writes it straight back together with the
		// change flag.
		Load();
		Save();


		CheckPurchased();
		ResetItems();
		// MoneyStairs runs before UnlockAll, so it lists cars that are unpurchased at this point.
		// AffordableForPlayer checks purchase status again, so later unlocks are filtered out
		// there.
		MoneyStairs();
		MakeTrophyTree();
		UnlockAll();
	}

	//create the vehicle objects    
	void CreateVehicles()
	{
		int runningIndex = 0;

		//texture indexes 0-8

		

		vehicles = new Dictionary<string, Vehicle>();

		for (int i = 0; i < carNames.Length; i++)
		{
			// The index increments before use, so textures run 1..8, then 0, then 1 again. Car 0
			// gets 1, car 7 gets 8, and car 8 gets 0.
			runningIndex++;
			if (runningIndex >= 9)
			{
				runningIndex = 0;
			}

			Vehicle myCar = new Vehicle(i, carNames[i], 
				                        mySpeed[i],
										myTurbo[i], 
										myHP[i],
										myWeapon[i], 
										runningIndex, 
										carPrices[i], 
				                        purchased[i], 
				                        priceMultiplier[i]);
			if (!vehicles.ContainsKey(carNames[i]))
				vehicles.Add(carNames[i], myCar);
		}
	}



	public bool getDeckType()
	{
		return manualDeck;
	}

	public string getPerkNameByID(int id)
	{
		string perkName = "N/A";
		// The result is "N/A" when no perk has the id, and the last match wins otherwise.
		foreach (PerkItem item in perkItemList)
		{
			if (item.getIndex() == id)
				perkName = item.getName();
		}

		return perkName;
	}

	//get the perk names
	public string[] getPerkXPNames()
	{
		string[] names = new string[perkItemList.Count];

		for (int i = 0; i < perkItemList.Count; i++)
		{
			names[i] = perkItemList[i].getName();
		}

		return names;
	}

	//get perk XP
	public int[] getPerkXPSteps()
	{
		int[] xpSteps = new int[perkItemList.Count];
		for (int i = 0; i < perkItemList.Count; i++)
		{
			xpSteps[i] = perkItemList[i].getXpStep();
		}

		return xpSteps;
	}


	//return a list of all the unlockable item names
	public string[] getShopItemList()
	{
		List<string> skuList = new List<string>();
		string[] skus = new string[shopItemList.Count];

		//add all the items to the list
		foreach (string key in shopItemList.Keys)
		{
			// The order is that of the dictionary's enumeration, which the type does not
			// guarantee.
			skuList.Add(shopItemList[key].iapSku);
		}

		//convert the list to array
		for (int i = 0; i < skuList.Count; i++)
		{
			skus[i] = skuList[i];
		}
		return skus;
	}

	void SetupShop(){
		shopItemList = new Dictionary<string, ShopItem>();
		if (!shopItemList.ContainsKey(mapNames[0]))
			shopItemList.Add(mapNames[0], new ShopItem(0, mapNames[0], "DEVIL'S PLAINS", "devils_plains", 0, true));


		if (!shopItemList.ContainsKey(mapNames[1]))
			shopItemList.Add(mapNames[1], new ShopItem(1, mapNames[1], "MISTY FIELDS", "misty_fields", 232000, 
				PlayerPrefsX.GetBool(mapNames[1])));

		if (!shopItemList.ContainsKey(mapNames[2]))
			shopItemList.Add(mapNames[2], new ShopItem(2, mapNames[2], "MARTIN'S VALLEY", "martins_valley", 486000, 
				PlayerPrefsX.GetBool(mapNames[2])));

		if (!shopItemList.ContainsKey(mapNames[3]))
			shopItemList.Add(mapNames[3], new ShopItem(3, mapNames[3], "MOTOR BAY", "motor_bay", 486000, 
				PlayerPrefsX.GetBool(mapNames[3])));

		if (!shopItemList.ContainsKey(mapNames[4]))
			shopItemList.Add(mapNames[4], new ShopItem(4, mapNames[4], "GOLDEN SANDS", "golden_sands", 681000, 
				PlayerPrefsX.GetBool(mapNames[4])));

		//add IAP items, to be looked with SKU
		IAPItemList = new Dictionary<string, IAPItem>();
		if (!IAPItemList.ContainsKey("misty_fields"))
			IAPItemList.Add("misty_fields", new IAPItem("misty_fields", mapNames[1], 
				PlayerPrefsX.GetBool(mapNames[1])));
			
		if (!IAPItemList.ContainsKey("martins_valley"))
			IAPItemList.Add("martins_valley", new IAPItem("martins_valley", mapNames[2], 
				PlayerPrefsX.GetBool(mapNames[2])));

		if (!IAPItemList.ContainsKey("motor_bay"))
			IAPItemList.Add("motor_bay", new IAPItem("motor_bay", mapNames[3], 
				PlayerPrefsX.GetBool(mapNames[3])));

		if (!IAPItemList.ContainsKey("golden_sands"))
			IAPItemList.Add("golden_sands", new IAPItem("golden_sands", mapNames[4], 
				PlayerPrefsX.GetBool(mapNames[4])));

		// Map items take ids 0-4, and car items continue from 5.
		int myCount = 5;

		for(int i = 0; i < carNames.Length; i++){
			if (i < purchased.Length && PlayerPrefs.HasKey(carNames[i]))
			{
				// A stored flag replaces the default from the purchased array; with none stored (a
				// fresh install) the free cars stay owned.
				purchased[i] = PlayerPrefsX.GetBool(carNames[i]);
			}
			
			if (!shopItemList.ContainsKey(carNames[i]))
			{
				string myName = carNames[i].ToLower();
				myName = myName.Replace(" ", "_");
				shopItemList.Add(carNames[i], 
					new ShopItem(
						myCount, carNames[i], 
							        carNames[i], 
							        myName, 
							        carPrices[i], 
							        purchased[i]
								));
				// A car is known by its name in shopItemList and by its SKU in IAPItemList. Once
				// it is purchased, both keys are set in PlayerPrefsX.
				if (!IAPItemList.ContainsKey(myName))
					IAPItemList.Add(myName, new IAPItem(myName, carNames[i], purchased[i]));
			
				if(purchased[i])
				{
					PlayerPrefsX.SetBool(carNames[i], true);
					PlayerPrefsX.SetBool(myName, true);
				}
				if (PlayerPrefsX.GetBool(carNames[i]))
				{
					shopItemList[carNames[i]].purchased = true;
					IAPItemList[myName].purchased = true;
				}
				myCount++;
			}

		}

	}

	public void ResetShop()
	{
		PlayerPrefsX.SetBool(mapNames[1], false);
		PlayerPrefsX.SetBool(mapNames[2], false);
		PlayerPrefsX.SetBool(mapNames[3], false);
		PlayerPrefsX.SetBool(mapNames[4], false);

		// Cars 0 and 1 are skipped and stay purchased. The shop is rebuilt afterwards, so its
		// items pick up the cleared flags.
		for (int i = 2; i < carNames.Length; i++)
		{
			PlayerPrefsX.SetBool(carNames[i], false);
			purchased[i] = false;
		}
		purchased[0] = true;
		purchased[1] = true;
		PlayerPrefsX.SetBool(carNames[0], true);
		PlayerPrefsX.SetBool(carNames[1], true);
		PlayerPrefs.SetString("CurrentLevel", "desert");
		PlayerPrefs.SetInt("SelectedLevel", 1);
		SetupShop();
	}

	//make the deck of perk items
	void MakeDeck()
	{
		perkItemList = new List<PerkItem>();

		perkItemList.Add(new PerkItem(0, "hp +1", false, "Enlarges hitpoint capacity", 10000));
		perkItemList.Add(new PerkItem(1, "hp +1", false, "Enlarges hitpoint capacity", 12000));
		perkItemList.Add(new PerkItem(2, "chopperDefense", false, "Fight the helicopter with missiles", 70));
		perkItemList.Add(new PerkItem(3, "hp +2", false, "Enlarges hitpoint capacity", 12000));
		perkItemList.Add(new PerkItem(4, "sidekick", true, "Friendly NPC joins the chase", 14000));
		perkItemList.Add(new PerkItem(5, "hp +1", false, "Enlarges hitpoint capacity", 4000));
		perkItemList.Add(new PerkItem(6, "hp +2", false, "Enlarges hitpoint capacity", 12000));
		perkItemList.Add(new PerkItem(7, "lottery", false, "Win up to $1000", 2900));
		perkItemList.Add(new PerkItem(8, "hp +1", false, "Enlarges hitpoint capacity", 600));
		perkItemList.Add(new PerkItem(9, "turboUp", false, "Amplified turbo boost", 1000));
		perkItemList.Add(new PerkItem(11, "gunsUp", false, "Firepower increased", 20));
		perkItemList.Add(new PerkItem(12, "gunsUp", false, "Firepower increased", 20));
		perkItemList.Add(new PerkItem(13, "noFallDamage", false, "Remove fall damage", 160));
		perkItemList.Add(new PerkItem(14, "bulletProof", false, "50% of enemy bullets cause no damage", 100));
		perkItemList.Add(new PerkItem(15, "fastFire", false, "Increased rate of fire", 500));
		perkItemList.Add(new PerkItem(17, "hp +1", false, "Enlarges hitpoint capacity", 12000));
		perkItemList.Add(new PerkItem(18, "mechanicBuddies", false, "Gain +1HP when picking up buddies", 1400));
		perkItemList.Add(new PerkItem(19, "drone", true, "Helper drone that shoots enemies around you", 2000));
		perkItemList.Add(new PerkItem(20, "gunsUp", false, "Firepower increased", 20));
		perkItemList.Add(new PerkItem(21, "shock", false, "Electric shock is dealt\nto cop cars that bump into player", 200));
		perkItemList.Add(new PerkItem(22, "healthSteal", false, "Player gets sometimes +1HP\nwhen crashing a cop car", 700));
		perkItemList.Add(new PerkItem(23, "bombSquad", false, "An explosion kills nearby enemies\nwhen crew has been picked up", 400));

		setItemCount(perkItemList.Count);

	}

	public void OrderCardUp(int id)
	{

	}

	public void OrderCardDown(int id)
	{

	}

	//sort by XP
	int SortByXP(PerkItem a, PerkItem b)
	{
		return a.getXpStep().CompareTo(b.getXpStep());
	}

	//shuffle and store deck
	void ShuffleDeck()
	{
		// The deck is rebuilt from perkItemList only when the counts differ. Otherwise the
		// previous order is shuffled again.
		if (perkDeckRandom == null || perkDeckRandom.Count != perkItemList.Count)
			perkDeckRandom = new List<PerkItem>(perkItemList);

		// one done by one, shuffle by swapping with random
		for (int i = 0; i < this.perkDeckRandom.Count; i++)
		{
			PerkItem temp = this.perkDeckRandom[i];
			// The int overload of Random.Range excludes its maximum, so the swap partner is picked
			// from i up to the last card, and a card may stay where it is.
			int randomIndex = UnityEngine.Random.Range(i, this.perkDeckRandom.Count);
			this.perkDeckRandom[i] = this.perkDeckRandom[randomIndex];
			this.perkDeckRandom[randomIndex] = temp;
		}
	}


	//how many perks exist
	public int getDeckCount()
	{
		return perkItemList.Count;
	}

	//this is called for the next level to let player have a "sneak peek" 
	//of next perk before touching gold
	public void PrepareNextItem()
	{
		if (GameManager.Instance.reBirth != null)
			Instantiate(GameManager.Instance.reBirth, GameManager.Instance.getPlayerCurrentPos(), Quaternion.identity);

		if (SoundManager.Instance != null &&
			SoundManager.Instance.lottery != null)
		{
			SoundManager.Instance.PlaySingle(SoundManager.Instance.lottery);
		}
	}

	//this is called when player actually gets the perk by touching gold
	public void ActivateNextItem()
	{

		if (perkDeckInUse.Count < 1 || perkDeckInUse == null)
		{
			MyDebug.Log("No more cards available");
			return;
		}

		MyDebug.Log("Activating item, items left: " + perkDeckInUse.Count);

		int id = 0;
		string perkName = "?";
		id = perkDeckInUse[0].getIndex();
		perkName = perkDeckInUse[0].getName();


		if (itemWoreOutTime.Length != activeItems.Length)
			itemWoreOutTime = new float[activeItems.Length];

		// Perk ids index activeItems and itemWoreOutTime directly, so every id must be below their
		// length. ResetItems sizes them to 24 for the highest id, 23. The wear-out time is now
		// plus perkLifespan, which is 3600 s.
		itemWoreOutTime[id] = Time.time + perkLifespan;

		activeItems[id] = true;
		itemList.Add(perkName);
		ItemSettings(id, true);

		if (SoundManager.Instance != null &&
			SoundManager.Instance.prize != null)
		{
			SoundManager.Instance.PlaySingle(SoundManager.Instance.prize);
		}

		//special cases where label contains content
		if (id == 7)	//lottery
		{
			// PrizeMoney is read only after ItemSettings has stored this activation's prize, so
			// the label shows the amount just paid.
			perkName = perkName + "\n$" + PlayerPrefs.GetInt("PrizeMoney");
		}
		if (GameManager.Instance != null)
			GameManager.Instance.myGUIString(98, perkName, new Vector3(-9999, 2.2f, 4), false, true);

		// The card is removed only after its effect has been applied, so the next card becomes
		// index 0.
		perkDeckInUse.RemoveAt(0);
	}

	// deactivate item if over max lifetime
	void ItemLifespan()
	{
		for (int i = 0; i < activeItems.Length; i++)
		{
			if (isItemActive(i))
			{
				if (itemWoreOut(i))
				{
					DeactivateItem(i);
				}

			}
		}
	}

	//this deactivates item
	void DeactivateItem(int id)
	{
		MyDebug.Log("<color=#FF0000FF>Deactivate item id</color>" + id);

		ItemSettings(id, false);
	}

	//this is called when item collected and when deactivated due to worn out
	void ItemSettings(int id, bool status)
	{
		// Odds are 5% for 200, 15% for 150, 30% for 90 and 50% for 40.
		if (id == 999999)	//gambler
		{
			int myAmount = 40;
			float arvotaan = UnityEngine.Random.value;
			if (arvotaan < 0.05f)
				myAmount = 200;
			else if (arvotaan < 0.2f)
				myAmount = 150;
			else if (arvotaan < 0.5f)
				myAmount = 90;

			GameManager.Instance.RewardPlayer(myAmount);
		}

		//9 - turboUp
		if (id == 9)
		{
			if (status)
			{
				int boost = 8;
				GameManager.Instance.setExtraTurbo(boost);
			}
			else
				GameManager.Instance.setExtraTurbo(0);
		}

		//4 - sidekick
		if (id == 4 && status)
		{
			GameManager.Instance.CreateHelper();
		}

		//7 - lottery
		if (id == 7)
		{
			int amount = 250;

			// Odds are 5% for 2000, 15% for 750, 30% for 500 and 50% for 250. The amount is stored
			// so that ActivateNextItem can show it.
			float arvotaan = UnityEngine.Random.value;
			if (arvotaan < 0.05f)
				amount = 2000;
			else if (arvotaan < 0.2f)
				amount = 750;
			else if (arvotaan < 0.5f)
				amount = 500;

			PlayerPrefs.SetInt("PrizeMoney", amount);
			GameManager.Instance.RewardPlayer(amount);
		}

		//13 - noFallDamage
		if (id == 13)
		{
			GameManager.Instance.setFallDamage(0);
		}

		//15 - fastFire
		if (id == 15)
		{
			if (status)
				setRateOfFire(0.75f);
			else
				setRateOfFire(1f);
		}

		//19 - drone
		if (id == 19 && GameManager.Instance != null)
		{
			GameManager.Instance.CreateDrone(GameManager.Instance.getPlayerTransform());
		}

		// Several perks share a name, such as "hp +1", so only one entry with that name is removed
		// from the list.
		if (!status)
		{
			activeItems[id] = false;
			if (itemList.Contains(getPerkNameByID(id)))
				itemList.Remove(getPerkNameByID(id));
		}
	}

	//this returns the perk deck order printout, index and name
	public string getDeckOrder()
	{
		string sanottava = string.Empty;

		int ind = 0;

		// This lists perkItemList in build order, numbered from 1, not the shuffled deck.
		foreach (PerkItem item in perkItemList)
		{
			ind++;
			sanottava += ind + "\t" + item.getName() + "\n";
		}
		return sanottava;
	}

	public bool getNextCardPowerStatus()
	{
		bool voima = false;

		if (perkDeckInUse != null && perkDeckInUse.Count > 0)
		{
			voima = perkDeckInUse[0].isPowerPerk();
		}

		return voima;
	}

	//name of the next card in the deck in use, N/A if not unlocked by experience yet
	public string getNextCardName()
	{
		string txt = string.Empty;


		if (perkDeckInUse != null && perkDeckInUse.Count > 0)
		{

			txt += perkDeckInUse[0].getName();

			//if perk not unlocked:
			if (perkDeckInUse[0].getXpStep() > PlayerPrefs.GetInt("nExperience"))
				txt = "N/A";
		}

		return txt;
	}

	public string getPerkDescription()
	{
		return activeDescription;
	}

	//set a descriptive text of perk
	public void PerkDescription(int id)
	{
		activeDescription = string.Empty;
	}


	//being obsolete, create some placeholders
	public string getManualCardName(int id)
	{
		string myMod = string.Empty;

		return myMod;
	}

	//has the perk been unlocked through perkItemList
	public bool getManualCardUnlockStatus(int id)
	{
		bool myStatus = false;


		return myStatus;
	}

	//get the required xp for certain perk
	public int getManualCardXP(int id)
	{
		int myXP = 0;
		return myXP;
	}

	// refresh activeItems
	public void setItemCount(int num)
	{
		// The arrays only grow. Slot 4 is carried over a resize, while every other flag and
		// wear-out time is lost.
		if (activeItems != null)
		{
			if (activeItems.Length < num)
			{
				bool olivilla = false;
				if (activeItems.Length > 3)
					olivilla = activeItems[4];

				activeItems = new bool[num];
				itemWoreOutTime = new float[num];

				if (activeItems.Length > 3)
					activeItems[4] = olivilla;
			}
		}
		else
		{
			activeItems = new bool[num];
			itemWoreOutTime = new float[num];
		}

		powerfulItems = new bool[activeItems.Length];
	}

	//mainly for debugging 
	public void ResetStats()
	{
		MyDebug.Log("<color=#FF8800FF>ResetStats</color>");
		// Cars 0 and 1, weapon 0 and mod 0 stay purchased.
		for (int i = 2; i < purchased.Length; i++)
		{
			purchased[i] = false;
		}
		currentVehicleIndex = 0;

		for (int i = 1; i < weaponPurchased.Length; i++)
		{
			weaponPurchased[i] = false;
		}
		currentWeapon = 0;

		for (int i = 1; i < perkPurchased.Length; i++)
		{
			perkPurchased[i] = false;
		}
		currentPerk = 0;

		vehicles = new Dictionary<string, Vehicle>();

		int runningIndex = 0;
		for (int i = 0; i < carNames.Length; i++)
		{
			runningIndex++;
			if (runningIndex >= GameManager.Instance.getTextureCount())
			{
				runningIndex = 0;
			}

			Vehicle myCar = new Vehicle(i, carNames[i], mySpeed[i],
										myTurbo[i], myHP[i],
										myWeapon[i], runningIndex, carPrices[i], purchased[i], priceMultiplier[i]);
			if (!vehicles.ContainsKey(carNames[i]))
				vehicles.Add(carNames[i], myCar);
		}

		CurrentVehicle(0);

		Save();
		GameManager.Instance.ResetMoney();
	}

	
	//must be called manually between levels, to disable collectible upgrades
	public void ResetItems()
	{
		setModUseRateMultiplier(1f);
		rateOfFire = 1f;
		powerBullets = false;
		itemFirepower = 0;
		// 24 slots cover perk ids up to 23.
		activeItems = new bool[24];
		itemWoreOutTime = new float[activeItems.Length];

		powerfulItems = new bool[activeItems.Length];

		itemList = new List<string>();

		GameManager.Instance.ResetPassiveItems();
	}

	//for multiplayer, don't reset extraLife items
	public void ResetItemsExceptExtraLife()
	{
		int counter = activeItems.Length;
		// Slot 4 is kept over the reset. Unlike ResetItems, this does not call ResetPassiveItems.
		bool extraLife = activeItems[4];

		setModUseRateMultiplier(1f);
		rateOfFire = 1f;
		powerBullets = false;
		itemFirepower = 0;
		activeItems = new bool[counter];
		itemWoreOutTime = new float[counter];

		powerfulItems = new bool[activeItems.Length];

		itemList = new List<string>();

		GameManager.Instance.setAmok(false);

		activeItems[4] = extraLife;
	}

	//these perks cannot be played in Manual mode
	public bool isItemCampaignOnly(int id)
	{
		if (id >= 0 && id < activeItems.Length)
		{
			if (id == 2 || id == 7 || id == 12 || id == 18)
				return true;
			else
				return false;
		}
		return false;
	}

	//these perks cannot be played if powerups not enabled in settings
	public bool isItemPowerful(int id)
	{
		if (id >= 0 && id < activeItems.Length)
		{
			if (id == 0 || id == 1 || id == 4 || id == 16)
				return true;
			else
				return false;
		}
		return false;
	}


	//check if perk is active
	public bool isItemActive(int id)
	{
		if (id >= 0 && id < activeItems.Length)
		{
			return activeItems[id];
		}

		return false;
	}

	//check if enough time has elapsed since perk usage; if true, perk is lapsed
	bool itemWoreOut(int id)
	{
		if (id >= 0 && id < activeItems.Length)
		{
			// A slot that was never timed holds 0, so it counts as worn out as soon as Time.time
			// is above 0.
			return Time.time > itemWoreOutTime[id];
		}

		return false;
	}

	//check if all perks been activated; used to check if no perks remain, back to round based perks
	public bool areAllItemsActivated()
	{
		bool allActive = true;
		// Only the ids of the perks in the deck count, so unused slots (10 and 16) do not. An
		// empty deck gives true.
		foreach (PerkItem item in perkItemList)
		{
			if (!isItemActive(item.getIndex()))
			{
				allActive = false;
			}
		}

		return allActive;
	}

	//how many weapons there are
	public int getWeaponCount()
	{
		return weaponNames.Length;
	}

	public string getWeaponName(int i) {
		return weaponNames[i];
	}

	//weapon of player one, taken from current vehicle firepower
	public int getCurrentWeapon()
	{
		return getCVFirepower();
	}

	//get weapon from specified playe3r index
	public int getCurrentWeapon(int playerIndex)
	{
		// Four player slots.
		if (playerIndex > currentWeaponMultiplayer.Length)
			playerIndex = 0;
		return currentWeaponMultiplayer[playerIndex];
	}

	//get current weapon name
	public string getCurrentWeaponName()
	{
		return weaponNames[currentWeapon];
	}

	//get current weapon info, not used
	public string getCurrentWeaponInfo()
	{
		return weaponInfo[currentWeapon];
	}

	//get current weapon price
	public int getCurrentWeaponPrice()
	{
		return weaponPrices[currentWeapon];
	}

	//pass weapon price based on index
	public int getWeaponPrice(int index)
	{
		return weaponPrices[index];
	}

	//check if weapon purchased
	public bool getWeaponPurchaseStatus(int index)
	{
		return weaponPurchased[index];
	}

	//check if current weapon purchased
	public bool getCurrentWeaponPurchaseStatus()
	{
		return weaponPurchased[currentWeapon];
	}

	//return the text associated with current perk usage
	public string strPerkStatus()
	{
		string myStr = string.Empty;

		if (currentPerk > 0)
		{
			if (getCurrentModReadiness())
			{
				myStr = "MOD " + "<color=#35A4C9FF>" + modNames[currentPerk] + "</color>";
			}
			else
				myStr = "MOD " + "";
		}
		else
			myStr = " ";

		return myStr;
	}

	//get the text of black icons
	public string strItemList()
	{
		string sanottava = string.Empty;

		if (itemList != null && itemList.Count > 0)
		{
			for (int i = 0; i < itemList.Count; i++)
			{
				sanottava += itemList[i] + "\n";
			}
		}
		return sanottava;
	}

	//return the text associated with perk readiness
	public string strPerkCooldown()
	{
		string myStr = string.Empty;

		if (!getCurrentModReadiness())
		{
			myStr = "<color=#ff4444ff>LOADING</color>";
		}
		else
		{
			myStr = "<color=#35A4C9FF>READY</color>";
		}

		return myStr;
	}

	//how many perks there are
	public int getModCount()
	{
		return modNames.Length;
	}

	//check if perk is usable in manual deck mode
	public bool isCurrentModUsable()
	{
		return usableMods[currentPerk];
	}

	//get current vehicle spec by skill type
	public int getCurrentSpec(int skillType)
	{
		if (skillType == 0)
		{
			return getCVSpeedNormalized();
		}
		else if (skillType == 1)
		{
			return getBaseLevelHP();
		}
		else
		{
			return getCVFirepower();
		}
	}

	//normalize CV speed rate
	public int getCVSpeedNormalized()
	{
		int speedLevel = 4;
		// Speed buckets are below 100 for 0, 100-106 for 1, 107-113 for 2, 114-117 for 3, and 118
		// or more for 4. For example, car 0 at 108 gives 2, and car 4 at 120 gives 4.
		if (vehicles[currentVehicleName].speed < 100)
		{
			speedLevel = 0;
		}
		else if (vehicles[currentVehicleName].speed < 107)
		{
			speedLevel = 1;
		}
		else if (vehicles[currentVehicleName].speed < 114)
		{
			speedLevel = 2;
		}
		else if (vehicles[currentVehicleName].speed < 118)
		{
			speedLevel = 3;
		}
		else
		{
			speedLevel = 4;
		}
		return speedLevel;
	}

	//check current perk index
	public int getCurrentMod()
	{
		return currentPerk;
	}

	//check perk name
	public string getCurrentModName()
	{
		return modNames[currentPerk];
	}

	//get text of current perk
	public string getCurrentModInfo()
	{
		// The stored text is replaced with the button name for the active controller, so the
		// ACTION2 placeholders last only until the first call for each mod.
		if (currentPerk == 1)
			modInfo[1] = "Use " + GamepadManager.Instance.CtrlDependentButtonNameInGame(1) + " to activate slow motion";
		if (currentPerk == 2)
			modInfo[2] = "Use " + GamepadManager.Instance.CtrlDependentButtonNameInGame(1) + " to activate shockwave";
		if (currentPerk == 3)
			modInfo[3] = "Use " + GamepadManager.Instance.CtrlDependentButtonNameInGame(1) + " to drop a mine";
		if (currentPerk == 4)
			modInfo[4] = "Hold " + GamepadManager.Instance.CtrlDependentButtonNameInGame(1) + " to shoot forward";


		return modInfo[currentPerk];
	}

	//returns level step based on current index
	public int getCurrentLevelPrice()
	{
		int myPrice = 150000;
		return myPrice;
	}

	//returns perk name with designated index
	public string getModName(int i) { return modNames[i]; }

	//returns mod price based on current index
	public int getCurrentModPrice()
	{
		int myPrice = 0;
		if (currentPerk < modPrices.Length)
		{
			myPrice = modPrices[currentPerk];
		}

		return myPrice;
	}

	//returns perk price based on wished index
	public int getModPrice(int index)
	{
		return modPrices[index];
	}

	//store perk usage time independent of in-level timer
	public void setCurrentModLastUsed(float useTime)
	{
		lastUsed = useTime;
	}

	//get last interval of perk usage, regardless of in-level time
	public float getCurrentModLastUsed()
	{
		return lastUsed;
	}

	//check perk readiness, if current time has surpassed perk usage rate + last usage time, perk is deemed ready
	public bool getCurrentModReadiness()
	{
		bool status = false;
		// Ready either before one full cooldown has passed since startup or once the cooldown has
		// passed since the last use. For example, with a rate of 8 and a last use at 30, the mod
		// is ready again after 38.
		if (Time.time < getCurrentModUseRate() || Time.time > getCurrentModUseRate() + getCurrentModLastUsed())
		{
			status = true;
		}

		return status;
	}

	//same concept as getCurrentModReadiness, but calculates a percentage that more accurately reflects time elapsed
	public float getCurrentModPercent()
	{
		// Fraction of the cooldown elapsed. For example, with a rate of 8, a last use at 30 and
		// the time at 34, 4 remain, so this gives 1 - 4/8 = 0.5. Values at or below zero are
		// raised to 0.001.
		float aika = getCurrentModUseRate() + getCurrentModLastUsed();
		float riita = aika - Time.time;
		if (riita < 0) riita = 0;

		float heikkous = 1 - (riita / getCurrentModUseRate());
		if (heikkous <= 0)
			heikkous = 0.001f;
		return heikkous;
	}

	public void setModUseRateMultiplier(float value)
	{
		perkUseRateMultiplier = value;
	}

	//return perk usage rate for current perk
	public float getCurrentModUseRate()
	{
		// Mod 0 ("None") has a rate of 0, which is replaced by 1, so the cooldown is never zero
		// before the multiplier is applied.
		float rate = perkUseRate[currentPerk];
		if (rate <= 0)
			rate = 1f;
		
		//more aggressive perk usage
		rate *= perkUseRateMultiplier;
		
		return rate;
	}



	//take levels between map and upgrade manager
	public bool getCurrentLevelPurchaseStatus()
	{
		bool piirtoon = GameManager.Instance.isMapUnlocked(PlayerPrefs.GetString("CurrentLevel"));

		return piirtoon;
	}

	//get if perk is purchased currently in use
	public bool getCurrentModPurchaseStatus()
	{
		bool myStatus = false;
		if (currentPerk < perkPurchased.Length)
		{
			myStatus = perkPurchased[currentPerk];
		}

		return myStatus;
	}

	//pass perk purchase status based on index
	public bool getModPurchaseStatus(int id)
	{
		bool myStatus = false;
		if (id < perkPurchased.Length)
		{
			myStatus = perkPurchased[id];
		}

		return myStatus;
	}



	//get index of vehicle in use
	public int getCurrentVehicleIndex()
	{
		return currentVehicleIndex;
	}

	//manage where shop item page goes in selection menu, 
	public void browseItem(string itemName)
	{
		// The name is upper-cased before it is stored. The SKU lookup reads it back, so it must
		// follow the store.
		string myItem = itemName.ToUpper();
		PlayerPrefs.SetString("Browsing", myItem);

		PlayerPrefs.SetString("CurrentNonConsumable", getCurrentItemSKU());

	}

	//globalized function to catch sku from shop item info
	public string getCurrentItemSKU()
	{
		string sanottava = "?";

		if (shopItemList.ContainsKey(PlayerPrefs.GetString("Browsing")))
		{
			sanottava = shopItemList[PlayerPrefs.GetString("Browsing")].iapSku;
		}

		return sanottava;
	}

	//globalized function to catch name from shop item info
	public string getCurrentItemName()
	{
		string sanottava = "?";

		if (shopItemList.ContainsKey(PlayerPrefs.GetString("Browsing")))
		{
			sanottava = shopItemList[PlayerPrefs.GetString("Browsing")].nickname;
		}

		return sanottava;
	}

	//globalized function to catch price from shop item info
	public int getCurrentItemPrice()
	{
		int sanottava = 0;

		if (shopItemList.ContainsKey(PlayerPrefs.GetString("Browsing")))
		{
			sanottava = shopItemList[PlayerPrefs.GetString("Browsing")].price;
		}

		return sanottava;
	}


	//globalized function to check if shop item show page item is purchased
	public bool isCurrentItemPurchased()
	{
		bool sanottava = false;

		string itemName = PlayerPrefs.GetString("Browsing");

		sanottava = PlayerPrefsX.GetBool(itemName);


		if (!sanottava) {
			// These three names count as owned even without a stored flag.
			if(itemName == "DESERT" || itemName == carNames[0] || itemName == carNames[1]) {
			    sanottava = true;
			}
		}

		return sanottava;
	}

	//purchase shop item from shop item show page
	public void purchaseCurrentItem()
	{
		PlayerPrefsX.SetBool(PlayerPrefs.GetString("Browsing"), true);
	}


	//change vehicle selected, and also display it on shop item show page
	public void CurrentVehicle(int curr) {
		currentVehicleIndex = curr;
		currentVehicleName = carNames[curr];

		// The selection also becomes the browsed shop item.
		browseItem(currentVehicleName);
	}

	//this is called when car is purchased, change car in use and cache vehicle id for state manager
	public void UnlockCar(string myName)
	{
		if (vehicles.ContainsKey(myName))
		{
			MyDebug.Log("--- --- unlocking vehicle " + myName);
			vehicles[myName].Hello();
			// The car is switched to only when it reports as purchased.
			if (getVehiclePurchaseStatus(vehicles[myName].index))
			{
				cacheIndex( vehicles[myName].index );
				CurrentVehicle(vehicles[myName].index);
			}
		}
		else
		{
			MyDebug.Log("cant find vehicle " + myName);
		}
	}

	//globalized function to check vehicle count
	public int getCarCount()
	{
		return carNames.Length;
	}

	//get player selected car id
	public int getMyCarID()
	{
		int carID = 0;
		// The result is 0 when the name is missing or the car is not purchased.
		if (vehicles != null && vehicles.ContainsKey(currentVehicleName))
		{
			if (vehicles[currentVehicleName].purchased)
			{
				carID = vehicles[currentVehicleName].index;
				MyDebug.Log("currentVehicleName:" + currentVehicleName + " purchaseStatus OK. myID:" + carID);
			}
			else
				MyDebug.Log("currentVehicleName not purchased, abort");
		}

		return carID;
	}
	
	//get player vehicle index
	public int getCVIndex() {
		return vehicles[currentVehicleName].index;
	}

	//get player vehicle mileage property
	public int getCVMileage()
	{
		int km = 0;
		if (vehicles.ContainsKey(currentVehicleName))
		{
			km = vehicles[currentVehicleName].mileage;
		}

		return km;
	}

	//format player vehicle mileage
	public string getCVMileageFormatted()
	{
		string txt = "N/A";

		int km = 0;
		if (vehicles.ContainsKey(currentVehicleName))
		{
			km = vehicles[currentVehicleName].mileage;
		}

		// Values are shown in thousands with three decimals. 7 gives "0.007", 42 gives "0.042" and
		// 512 gives "0.512".
		if (km < 10)
		{
			txt = "0.00" + km;
		}
		else if (km < 100)
		{
			string apu = km.ToString();
			if (apu.Length < 2) apu = apu + "0";
			txt = "0.0" + apu;
		}
		else if (km < 1000)
		{
			string apu = km.ToString();
			if (apu.Length < 2) apu = apu + "00";
			else if (apu.Length < 3) apu = apu + "0";
			txt = "0." + km;
		}
		else
		{
			// For 1000 or more the float is split at "."; 1500 gives "1.5" and is padded to
			// "1.500", and 2000 has no fraction and becomes "2.000".
			float kaksoispiste = km / 1000f;
			string sanottava = kaksoispiste.ToString();
			string[] heitto = sanottava.Split(new string[] { "." }, System.StringSplitOptions.None);
			string isolla = "0";
			string pieni = "000";
			if (heitto.Length > 1)
			{
				isolla = heitto[0];
				pieni = heitto[1];
				if (pieni.Length < 1 || pieni == null) pieni = "000";
				else if (pieni.Length < 2) pieni = pieni + "00";
				else if (pieni.Length < 3) pieni = pieni + "0";

				sanottava = isolla + "." + pieni;
			}
			else if (heitto.Length == 1)
			{
				isolla = heitto[0];
				sanottava = isolla + "." + pieni;
			}

			txt = sanottava;
		}

		return txt;
	}

	//globalized function to get name of selected vehicle
	public string getCVName()
	{
		string txt = "CAR";
		if (vehicles.ContainsKey(currentVehicleName))
		{
			txt = vehicles[currentVehicleName].nickname;
		}


		if (isCVFullyUpgraded())
		{
			txt = txt + "*";
		}

		return txt;
	}

	//normalized function retrieve current vehicle turbo upgrade step
	public int getCVTurbo()
	{
		return vehicles[currentVehicleName].turbo;
	}

	//get current vehicle firepower upgrade step
	public int getCVFirepower()
	{
		return vehicles[currentVehicleName].firepower;
	}

	//get current vehicle max speed, not used
	public int getCurrentMaxSpeed()
	{
		return 3;
	}

	//extra firepower from active gunsUp perks
	public int getExtraFP()
	{
		int extra = 0;
		if (isItemActive(11)) extra++;
		if (isItemActive(12)) extra++;
		if (isItemActive(20)) extra++;
		return extra;
	}

	//extra hitpoints from active hp perks
	public int getExtraHP()
	{
		// For example, with perks 3 and 8 active this gives 3, and car 0 with HP 3 then has a
		// maximum of 6.
		int extra = 0;
		if (isItemActive(0)) extra++;
		if (isItemActive(1)) extra++;
		if (isItemActive(3)) extra += 2;
		if (isItemActive(5)) extra++;
		if (isItemActive(6)) extra += 2;
		if (isItemActive(8)) extra++;
		if (isItemActive(17)) extra++;
		return extra;
	}

	//current vehicle hitpoints without perks
	public int getBaseLevelHP()
	{
		return vehicles[currentVehicleName].hp;
	}

	//current vehicle hitpoints including perks
	public int getMaxHP()
	{
		return getBaseLevelHP() + getExtraHP();
	}
	

		//returns the points that current vehicle HP can be upgraded to
	public int getCurrentMaxArmor()
	{
		return 3;
	}
	

		//returns the points that current vehcile firepower can be upgraded to
	public int getCurrentMaxFirepower()
	{
		return 3;
	}


	

	//get current vehicle paint
	public int getCurrentVehiclePaint() {
		return vehicles[currentVehicleName].paint;
	}

	//get paint for defined car
	public int getVehiclePaint(int index) {
		int p = 0;
		if(vehicles.ContainsKey(carNames[index]))
			p = vehicles[carNames[index]].paint;

		return p;
	}

	//current turbo upgrade price
	public int getSpeedPrice()
	{
		// This is the price for the next step, rounded with Mathf.Round, which rounds halves to
		// the even number. For example, car 0 (1.2) at turbo 1 costs 1000 × 1.2 = 1200. The step
		// must stay below 10, the length of the price table.
		return (int)Mathf.Round(turboPrices[vehicles[currentVehicleName].turbo]*vehicles[currentVehicleName].priceMultiplier);
	}

	//current armor upgrade step, not used
	public int getArmorPrice()
	{
		return (int)Mathf.Round(armorPrices[vehicles[currentVehicleName].armor]*vehicles[currentVehicleName].priceMultiplier);
	}

	// current firepower upgrade step, not used in game
	public int getFirepowerPrice()
	{
		return (int)Mathf.Round(firepowerPrices[vehicles[currentVehicleName].firepower]*vehicles[currentVehicleName].priceMultiplier);
	}

	//current vehicle price
	public int getCurrentVehiclePrice()
	{
		return carPrices[currentVehicleIndex];
	}

	//pass vehicle price based on index
	public int getVehiclePrice(int index)
	{
		return carPrices[index];
	}

	//get if current vehicle is purchased
	public bool getCurrentVehiclePurchaseStatus() {



		if (vehicles.ContainsKey(currentVehicleName))
		{
			return vehicles[currentVehicleName].purchased;
		}

		return false;

	}

	//pass vehicle purchase status based on index
	public bool getVehiclePurchaseStatus(int vehicleIndex) {
		string tille = "XXXXXX";
		// An index past the end falls back to a name that is not in the dictionary, so the result
		// is false.
		if (vehicleIndex < carNames.Length)
			tille = carNames[vehicleIndex];

		if (vehicles.ContainsKey(tille))
		{
			return vehicles[tille].purchased;
		}

		return false;
	}


	public bool getVehiclePurchasePrefs(int vehicleIndex) {
		return PlayerPrefsX.GetBool(carNames[vehicleIndex]);
	}


	public int nPurchasedCars()
	{
		int count = 0;
		for (int i = 0; i < carNames.Length; i++)
		{
			if (shopItemList.ContainsKey(carNames[i]) && shopItemList[carNames[i]].purchased)
				count++;
		}
		return count;
	}


	public int nPurchasedMaps()
	{
		int count = 0;
		for (int i = 0; i < mapNames.Length; i++)
		{
			if (shopItemList.ContainsKey(mapNames[i]) && shopItemList[mapNames[i]].purchased)
				count++;
		}
		return count;
	}

	public int getWeaponPurchaseCount()
	{
		int weaponCount = 0;
		for (int i = 0; i < weaponPurchased.Length; i++)
		{
			if (weaponPurchased[i])
				weaponCount++;
		}
		return weaponCount;
	}

	public int getMapUnlockCount()
	{
		return GameManager.Instance.getMapUnlockCount();
	}
	public int getTotalMapCount()
	{
		return GameManager.Instance.getMapCount();
	}

	public int getTotalCarCount()
	{
		return carNames.Length;
	}

	public int getTotalWeaponCount()
	{
		return weaponNames.Length;
	}

	public int getTotalModCount()
	{
		return modNames.Length - 1;
	}

	public int getTotalPerkCount()
	{
		return perkItemList.Count;
	}

	public int getPerkUnlockCount()
	{
		int perkCount = 0;
		for (int i = 0; i < perkItemList.Count; i++)
		{
			if(getManualCardUnlockStatus(i))
				perkCount++;
		}
		return perkCount;
	}

	public int getModPurchaseCount()
	{
		int modCount = 0;
		for (int i = 1; i < perkPurchased.Length; i++)
		{
			if (perkPurchased[i])
				modCount++;
		}
		return modCount;
	}

	public int getUpgradePurchaseCount()
	{
		int upgradeCount = 0;
		for (int i=0; i<carNames.Length; i++)
		{
			if(vehicles.ContainsKey(carNames[i]) && vehicles[carNames[i]].purchased)
			{
				// Steps start at 1, so only steps above 1 count. Turbo 3, armor 1 and firepower 2
				// give 3.
				upgradeCount += vehicles[carNames[i]].turbo -1;
				upgradeCount += vehicles[carNames[i]].armor -1;
				upgradeCount += vehicles[carNames[i]].firepower -1;
			}
		}
		return upgradeCount;
	}


	//catch name of vehicle selected in colorSelecte page
	public string getCarName(int i)
	{
		if (i >= 0 && i < carNames.Length)
			return carNames[i];
		else
			return "N/A";
	}

	//catch the nickname of vehicle selected in colorSelecte page
	public string getCarNickname(int i)
	{
		string txt = "CAR";
		if (vehicles != null && vehicles.ContainsKey(carNames[i]))
		{
			txt = vehicles[carNames[i]].nickname;

			// The star marks car i itself fully upgraded, as isCVFullyUpgraded counts it.
			Vehicle car = vehicles[carNames[i]];
			if (car.turbo >= getCurrentMaxSpeed() && car.armor >= getCurrentMaxArmor() && car.firepower >= getCurrentMaxFirepower())
			{
				txt = txt + "*";
			}
		}
		return txt;
	}



	//ensure that default armaments are selected if a selected armament is not purchased due to error
	public void CheckPurchased()
	{
		if (currentWeapon < 0 || currentWeapon > weaponPurchased.Length
			|| !weaponPurchased[currentWeapon])
		{
			UnityEngine.Debug.Log("Error, reset weapon");
			currentWeapon = 0;
		}
		if (currentPerk < 0 || currentPerk > perkPurchased.Length
			|| !perkPurchased[currentPerk])
		{
			UnityEngine.Debug.Log("Error, reset perk");
			currentPerk = 0;
		}
	}


	//toggle check if value changed to be saved
	public void ValuesChanged(bool tick)
	{
		valuesChanged = tick;
	}

	//get ValuesChanged status
	public bool Tick()
	{
		return valuesChanged;
	}



	//formerly credit: can the stash pay for the browsed shop item
	public bool CreditOK()
	{
		return CreditOK(getCurrentItemPrice());
	}

	//formerly credit: can the stash pay the given price
	public bool CreditOK(int ostos)
	{
		return ostos <= GameManager.Instance.getStashMoney();
	}

	//check if vehicle upgrade is maxed out
	public bool isMaxed(int arvo)
	{
		// The codes here are 0 for turbo, 2 for armor and 3 for firepower, the same ones Prepare
		// uses. Each cap is 3.
		if (arvo == 0 && vehicles[currentVehicleName].turbo >= getCurrentMaxSpeed())
		{
			UnityEngine.Debug.Log("turbo already maxed out.");
			return true;
		}
		else if (arvo == 2 && vehicles[currentVehicleName].armor >= getCurrentMaxArmor())
		{
			UnityEngine.Debug.Log("armor already maxed out.");
			return true;
		}
		else if (arvo == 3 && vehicles[currentVehicleName].firepower >= getCurrentMaxFirepower())
		{
			UnityEngine.Debug.Log("firepower already maxed out.");
			return true;
		}
		return false;
	}

	//check if all vehicle upgrades are maxed out
	public bool isCVFullyUpgraded()
	{
		string naama = currentVehicleName;
		bool status = false;
		int sekameri = 0;

		if (vehicles.ContainsKey(naama))
		{
			if (vehicles[naama].turbo >= getCurrentMaxSpeed()) sekameri++;
			if (vehicles[naama].armor >= getCurrentMaxArmor()) sekameri++;
			if (vehicles[naama].firepower >= getCurrentMaxFirepower()) sekameri++;

			if (sekameri == 3) status = true;
		}
		return status;
	}



	// flipping a bool is bad idea. use separate functions instead
	public void PopupPhase(bool popuppi)
	{
		lukko = popuppi;

		if (lukko)
			MyDebug.Log("Popup-paska aktivoitu");
		else
			MyDebug.Log("Popup poistettu");
	}

	//check if popup window time
	public bool PopupPhase()
	{
		return lukko;
	}

	int tavara;

	//get purchase index
	public int getPurchaseType()
	{
		return tavara;
	}

	//prepare car purchase
	public void PrepareCarPurchase(int indeksi)
	{
		hinta = 999999;
		// The codes 99 (car), 100 (weapon), 101 (mod) and 102 (level) sit apart from the upgrade
		// codes 0, 2 and 3 used by Prepare.
		tavara = 99;
		upgradeNimi = getCarName(indeksi);

		hinta = getVehiclePrice(indeksi);
	}

	//prepare weapon purchase
	public void PrepareWeaponPurchase(int indeksi)
	{
		hinta = 999999;
		tavara = 100;
		upgradeNimi = getWeaponName(indeksi);
		hinta = getWeaponPrice(indeksi);
	}

	//prepare perk purchase
	public void PreparePerkPurchase(int indeksi)
	{
		hinta = 999999;
		tavara = 101;
		upgradeNimi = getModName(indeksi);
		hinta = getModPrice(indeksi);
	}


	//prepare level purchase
	public void PrepareLevelPurchase(int indeksi)
	{
		hinta = 999999;
		tavara = 102;
		upgradeNimi = GameManager.Instance.getMapNickname(PlayerPrefs.GetString("CurrentLevel")).ToUpper();
		// The level price is fixed at 150000, the same as getCurrentLevelPrice, and does not
		// depend on the per-map shop prices.
		hinta = 150000;
	}

	//upgrade purchase
	public void Prepare(int laji)
	{
		// The 999999 value stays in place when laji is none of 0, 2 or 3.
		hinta = 999999;
		tavara = laji;

		if (laji == 0)
		{
			upgradeNimi = "Turbo";
			hinta = getSpeedPrice();
		}
		else if (laji == 2)
		{
			upgradeNimi = "Armor";
			hinta = getArmorPrice();
		}
		else if (laji == 3)
		{
			upgradeNimi = "Firepower";
			hinta = getFirepowerPrice();
		}
	}

	//normalized way to retrieve current vehicle mileage
	public string getCurrentMileage()
	{
		return vehicles[currentVehicleName].formattedDistance();
	}

	//update vehicle mileage
	public void UpdateMileage(int meters)
	{
		vehicles[currentVehicleName].Mileage(meters);

		GameManager.Instance.UpdateMileage(meters);

		//some save here
		Save();
	}

	bool anyPurchaseMade = false;

	public bool isAnyPurchaseMade()
	{
		return anyPurchaseMade;
	}

	//purchase unlock item
	public void ConfirmIAPPurchase(string sku)
	{
		MyDebug.Log("IAP purchasing SKU:" + sku);

		if(!IAPItemList.ContainsKey(sku))
		{
			MyDebug.Log("iap not found " + sku);
			return;
		}

		// The SKU resolves to the game label, either a map or a car name, which is then used as
		// the key into shopItemList.
		string label = IAPItemList[sku].gameSku;

		if (!shopItemList.ContainsKey(label))
		{
			MyDebug.Log(".not found " + label);
			return;
		}

		if (shopItemList.ContainsKey(label))
		{
			shopItemList[label].PurchaseMe(true);
		}

		if (IAPItemList.ContainsKey(sku))
		{
			IAPItemList[sku].PurchaseMe();
			anyPurchaseMade = true;
		}


		//purchase completed
		PlayerPrefsX.SetBool("CurrentNonConsumablePurchased", true);
		CheckPurchaseAchievements();

		Save();
	}

	//purchase unlock item
	public void ConfirmPurchase()
	{

		MyDebug.Log("Purchasing SKU:" + tavara);


		// The item comes from the "Browsing" key, so browseItem must have run first. The spend
		// uses the price of that same item.
		string label = PlayerPrefs.GetString("Browsing");

		if (!shopItemList.ContainsKey(label))
		{
			return;
		}

		GameManager.Instance.SpendMoney(getCurrentItemPrice());

		if (shopItemList.ContainsKey(label))
		{
			shopItemList[label].PurchaseMe(true);
		}

		if ( GameObject.Find("GUI_Camera") && purchaseFeedback ) {
			Vector3 p = GameObject.Find("GUI_Camera").transform.position + Vector3.forward;
			Instantiate(purchaseFeedback, p, Quaternion.identity);
		}

		CheckPurchaseAchievements();

		Save();
	}

	//report achievements for purchased maps and cars
	void CheckPurchaseAchievements()
	{
		// Five maps is the whole of mapNames. For cars, each call reports only the highest tier
		// reached.
		if (nPurchasedMaps() >= 5)
			GameManager.Instance.ReportAchievement("ACHIEVEMENT_ID_ALL_MAPS");

		if (nPurchasedCars() >= 20)
			GameManager.Instance.ReportAchievement("ACHIEVEMENT_ID_CARS_20");
		else if (nPurchasedCars() >= 10)
			GameManager.Instance.ReportAchievement("ACHIEVEMENT_ID_CARS_10");
		else if (nPurchasedCars() >= 5)
			GameManager.Instance.ReportAchievement("ACHIEVEMENT_ID_CARS_5");
	}

	//cancelling the popup window
	public void CancelPurchase()
	{
	}


	//cache vehicle id, no idea why didn't just do globalized get
	public void cacheIndex(int idx)
	{
		cachedIndex = idx;
		// This uses the same key that Save writes, so the two overwrite each other.
		PlayerPrefs.SetInt("SelectedVehicle", idx);
	}

	//return cached vehicle id
	public int getCachedIndex()
	{
		return cachedIndex;
	}

	//return temporary price declared within purchase choices
	public int getTempPrice()
	{
		return hinta;
	}

	//get Vehicle specifications in somewhat visual fashion in shopping menu
	public string getCVSpecs()
	{
		int rectID = 9658; //triangle
		
		string turbo = string.Empty;
		string armor = string.Empty;
		string firepower = string.Empty;
		
		//one notch per step, unfilled ones with low opacity
		for (int i = 0; i < getCurrentMaxSpeed(); i++)
		{
			// The triangles up to the car's step are in full colour, the rest dimmed.
			if (i >= getCVTurbo()) turbo += "<color=#333333FF>";
			turbo += MyUtils.intToAscii(rectID);
			if (i >= getCVTurbo()) turbo += "</color>";
		}
		
		//same visualization
		for (int j = 0; j < getCurrentMaxArmor(); j++)
		{
			if (j >= vehicles[currentVehicleName].armor) armor += "<color=#333333FF>";
			armor += MyUtils.intToAscii(rectID);
			if (j >= vehicles[currentVehicleName].armor) armor += "</color>";
		}
		
		//same visualization
		for (int k = 0; k < getCurrentMaxFirepower(); k++)
		{
			if (k >= getCVFirepower()) firepower += "<color=#333333FF>";
			firepower += MyUtils.intToAscii(rectID);
			if (k >= getCVFirepower()) firepower += "</color>";
		}
		
		//compose the vehicle upgrade multichart out of these components
		string sanottava = "TURBO\t" + turbo + "\nARMOR\t" + armor + "\nFIREPOWER\t" + firepower;
		
		return sanottava;
	}


	//get car select description from the description array
	public string getCVDescription()
	{
		string carDesc = string.Empty;

		if (currentVehicleIndex < carDescription.Length && currentVehicleIndex >= 0)
			carDesc = carDescription[currentVehicleIndex];

		return carDesc;
	}

	//return unlock message name
	public string getTempUpgradeName()
	{
		return upgradeNimi;
	}


	//get the unlock message
	public string getPurchaseText()
	{
		string sanoma = string.Empty;
		if (CreditOK())
		{
			sanoma = LocalizationManager.Instance.getTranslation("lang_confirmPurchase");
		}
		else
		{
			sanoma = LocalizationManager.Instance.getTranslation("lang_notEnoughMoney");

		}
		
		sanoma += "\n" + getCurrentItemName() + ", $" + getCurrentItemPrice();

		return sanoma;
	}

	//equip weapon for specific player id
	public void EquipWeapon(int playerIndex, int weaponIndex)
	{
		currentWeaponMultiplayer[playerIndex] = weaponIndex;

		//if it's player 1 scan then persist to current weapon var
		if (playerIndex < 1)
		{
			MyDebug.Log("<color=#ff0000ff>playerIndex:</color>" + playerIndex + " currentWeapon:" + currentWeapon + " changing now to weaponIndex:" + weaponIndex);
			currentWeapon = weaponIndex;
		}
	}

	//for multiplayer weapon selection, go to next weapon
	public void EquipNextWeapon(int playerIndex)
	{
		int weaponIndex = getCurrentWeapon(playerIndex);
		weaponIndex++;
		if (weaponIndex < 0)
			weaponIndex = getWeaponCount() - 1;
		else if (weaponIndex > getWeaponCount() - 1)
			weaponIndex = 0;

		//get next available weapon
		bool ekaKerta = false;
		// This scans at most every slot once. Weapon 0 is never cleared here, so a purchased
		// weapon is always found.
		int toinenIndex = weaponIndex;
		for (int i = 0; i < getWeaponCount(); i++)
		{
			if (getWeaponPurchaseStatus(toinenIndex))
			{
				ekaKerta = true;
				break;
			}
			else
			{
				toinenIndex++;
				if (toinenIndex < 0)
					toinenIndex = getWeaponCount() - 1;
				else if (toinenIndex > getWeaponCount() - 1)
					toinenIndex = 0;
			}

		}

		if (ekaKerta)
			weaponIndex = toinenIndex;

		MyDebug.Log("current weapon " + weaponIndex);

		//set new weapon
		currentWeaponMultiplayer[playerIndex] = weaponIndex;

		//if it's player 1 scan then persist to current weapon var
		if (playerIndex < 1)
		{
			currentWeapon = weaponIndex;
		}

	}

	bool powerBullets = false;
	public void setPowerBullets(bool status) {
		powerBullets = status;
		setItemFirepower(3);
	}
	public bool getPowerBullets() {
		return powerBullets;
	}

	int itemFirepower = 0;
	public void setItemFirepower(int i)
	{
		itemFirepower = i;
	}
	public int getItemFirepower()
	{
		return itemFirepower;
	}

	//catch input from manage vehicles screen to control weapon menu on car for player 1
	public void Weapon(int step)
	{
		MyDebug.Log("<color=#FF0000FF>Weapon function started</color>");
		int weaponIndex = currentWeapon;
		weaponIndex += step;
		if (weaponIndex >= getWeaponCount())
		{
			weaponIndex = 0;
		}
		else if (weaponIndex < 0)
		{
			weaponIndex = getWeaponCount() - 1;
		}

		MyDebug.Log("<color=#FF0000FF>Current weapon changed</color> from: " + currentWeapon + " to: " + weaponIndex);
		currentWeapon = weaponIndex;
		currentWeaponMultiplayer[0] = currentWeapon;

		MyDebug.Log(" current weapon: " + weaponNames[currentWeapon]);
	}

	//cycle weapon id for specified player in multiplayer
	public void MultiplayerWeapon(int playerIndex, int step)
	{
		int weaponIndex = currentWeaponMultiplayer[playerIndex];
		weaponIndex += step;
		if (weaponIndex >= getWeaponCount())
		{
			weaponIndex = 0;
		}
		else if (weaponIndex < 0)
		{
			weaponIndex = getWeaponCount() - 1;
		}
		currentWeaponMultiplayer[playerIndex] = weaponIndex;

		MyDebug.Log(" currentWeapon for player:" + playerIndex + " is " + weaponNames[currentWeaponMultiplayer[playerIndex]]);
	}

	//catch input from manage vehicles screen to control level index
	public void Level(int step)
	{
		NaviManager.Instance.LevelSelect(step);
	}

	//catch input from manage vehicles screen to control perk index
	public void Perk(int step)
	{
		int myMod = currentPerk;
		myMod += step;
		if (myMod >= getModCount())
		{
			myMod = 0;
		}
		else if (myMod < 0)
		{
			myMod = getModCount() - 1;
		}

		currentPerk = myMod;
		MyDebug.Log(" current perk: " + modNames[currentPerk]);
	}

	public void EquipMod(int id)
	{
		if (id >= 0 && id < getModCount() && getModPurchaseStatus(id))
		{
			currentPerk = id;
		}
		MyDebug.Log(" current perk: " + modNames[currentPerk]);
	}

	//catch input from manage vehicles screen to control paint id
	public void Paint(int step)
	{
		int paintIndex = vehicles[currentVehicleName].paint;
		MyDebug.Log(currentVehicleName + " currentPaint: " + paintIndex);
		paintIndex += step;
		// The paint wraps within GameManager's texture count and is saved on every change.
		if (paintIndex >= GameManager.Instance.getTextureCount())
		{
			paintIndex = 0;
		}
		else if (paintIndex < 0)
		{
			paintIndex = GameManager.Instance.getTextureCount() - 1;
		}

		MyDebug.Log(currentVehicleName + " new paint: " + paintIndex);
		vehicles[currentVehicleName].paint = paintIndex;
		Save();
	}

	//get item ids that haven't been activated yet
	public List<int> getListOfFreeItems()
	{
		List<int> lista = new List<int>();

		for (int i = 0; i < activeItems.Length; i++)
		{
			if (!isItemActive(i))
			{
				lista.Add(i);
			}
		}

		return lista;
	}

	//get item ids that haven't been activated yet, with reference to item classes
	public List<int> getListOfFreeItems(int type)
	{
		List<int> lista = new List<int>();

		// Type 1 lists inactive powerful items, type 2 lists inactive items that are not
		// campaign-only (powerful ones included), and any other type lists inactive items that are
		// not powerful.
		if (type == 1)		//powerful
		{
			for (int i = 0; i < activeItems.Length; i++)
			{
				if (!isItemActive(i) && isItemPowerful(i))
				{
					lista.Add(i);
				}
			}
		}
		else if (type == 2)	//special
		{
			for (int i = 0; i < activeItems.Length; i++)
			{
				if (!isItemActive(i) && !isItemCampaignOnly(i))
				{
					lista.Add(i);
				}
			}
		}
		else					//typical
		{
			for (int i = 0; i < activeItems.Length; i++)
			{
				if (!isItemActive(i) && !isItemPowerful(i))
				{
					lista.Add(i);
				}
			}
		}

		return lista;
	}

	//not in use
	public void SaveDeck()
	{
	}

	void LoadDeck()
	{
	}

	//save stuff here, mainly vehicle id
	public void Save()
	{

		PlayerPrefs.SetInt("SelectedVehicle", currentVehicleIndex);

		ValuesChanged(true);
	}

	//load stuff here, mainly vehicle id
	public void Load()
	{

		currentVehicleIndex = PlayerPrefs.GetInt("SelectedVehicle");
		if (currentVehicleIndex < 0 || currentVehicleIndex >= (carNames.Length))
		{
			currentVehicleIndex = 0;
		}
		currentVehicleName = carNames[currentVehicleIndex];

		PlayerPrefs.SetInt("SelectedVehicle", currentVehicleIndex);

		ValuesChanged(true);
	}

	//delete vehicles and reboot the upgrade manager
	public void Delete()
	{
		vehicles = null;
		// Only this component is destroyed. The GameObject stays.
		Destroy(this);
	}

	public void UnlockAllCars() {
		for (int i = 0; i < carNames.Length; i++) {
			if (vehicles.ContainsKey (carNames [i]) && !vehicles [carNames [i]].purchased) {
				vehicles [carNames [i]].Hello ();

				if ( i < purchased.Length)
				{
					// Only the in-memory flags change, and nothing is written to PlayerPrefs here.
					purchased [i] = true;
				}
			}
		}
	}

	public void UnlockAllWeapons() {
		for (int i = 1; i < weaponPurchased.Length; i++)
		{
			weaponPurchased[i] = true;
		}
	}

	public void UnlockAllMods() {
		int dev = 1;

		for (int i = dev; i < perkPurchased.Length; i++) {
			perkPurchased [i] = true;
		}
	}




	void MoneyStairs() {

		stepit = new List<MoneyStep>();

		for (int i = 0; i < carPrices.Length; i++) {
			// Only priced cars that are not yet owned are listed, with type 1 meaning a car.
			if (carNames [i] != null && carPrices [i] > 0 && !getVehiclePurchaseStatus (i)) {
				MoneyStep step = new MoneyStep (carNames [i], carPrices [i], 1, i);				
				stepit.Add (step);
			}

		}
	}

	void MakeTrophyTree()
	{
		TrophyStepit = new List<TrophyStep>();

		TrophyStepit.Add(new TrophyStep(0, "NEW APARTMENT", 0));
		TrophyStepit.Add(new TrophyStep(1, "CLEANING DAY", 100));
		TrophyStepit.Add(new TrophyStep(2, "INFRASTRUCTURE UP!", 200));
		TrophyStepit.Add(new TrophyStep(3, "ENJOYING LIFE", 300));
		TrophyStepit.Add(new TrophyStep(4, "HOME FAIRY", 400));
		TrophyStepit.Add(new TrophyStep(5, "SAFE!", 500));
		TrophyStepit.Add(new TrophyStep(6, "TV PARTY", 750));
		TrophyStepit.Add(new TrophyStep(7, "LIVING THE LIFE", 1000));
		TrophyStepit.Add(new TrophyStep(8, "THEY ARE FIGURES!", 1250));
		TrophyStepit.Add(new TrophyStep(9, "CIVILIZED", 1500));
		TrophyStepit.Add(new TrophyStep(10, "GREEN THUMB", 1750));
		TrophyStepit.Add(new TrophyStep(11, "POWERTRIP", 2000));
		TrophyStepit.Add(new TrophyStep(12, "PROPER ADULT", 2500));
		TrophyStepit.Add(new TrophyStep(13, "TV PARTY #2", 3000));
		TrophyStepit.Add(new TrophyStep(14, "HEY BARTENDER", 3500));
		TrophyStepit.Add(new TrophyStep(15, "SOFA KING", 4000));
		TrophyStepit.Add(new TrophyStep(16, "DETAILS", 4500));
		TrophyStepit.Add(new TrophyStep(17, "YEAH I GOT THAT ON VINYL", 5000));
		TrophyStepit.Add(new TrophyStep(18, "HOMEY FEELING", 6000));
		TrophyStepit.Add(new TrophyStep(19, "MORE IS MORE", 7000));
		TrophyStepit.Add(new TrophyStep(20, "ADULTING", 8000));
		TrophyStepit.Add(new TrophyStep(21, "ART COLLECTOR", 9000));
		TrophyStepit.Add(new TrophyStep(22, "NOT ADULTING", 10000));
		TrophyStepit.Add(new TrophyStep(23, "ART COLLECTOR 2", 11000));
		TrophyStepit.Add(new TrophyStep(24, "PAPA BEAR", 12000));
		TrophyStepit.Add(new TrophyStep(25, "ART COLLECTOR 3", 13000));
		TrophyStepit.Add(new TrophyStep(26, "WADS OF CASH", 14000));
		TrophyStepit.Add(new TrophyStep(27, "JOHN IS VISITING", 15000));
		TrophyStepit.Add(new TrophyStep(28, "BALLIN", 16000));
		TrophyStepit.Add(new TrophyStep(29, "MAD BALLIN", 20000));
	}

	public int getCurrentTrophyLevel()
	{
		//when to beat this level
		int myLevel = 0;


		int xp = PlayerPrefs.GetInt("nExperience");

		// The steps rise in order, so the last threshold reached gives the level. For example, 760
		// xp gives level 6.
		for (int i=0; i < TrophyStepit.Count; i++)
		{
			if (xp >= TrophyStepit[i].getStep())
				myLevel = TrophyStepit[i].getLevel();
		}

		return myLevel;
	}

	public string getCurrentTrophyLevelName()
	{
		string myName = string.Empty;


		int xp = PlayerPrefs.GetInt("nExperience");

		for (int i = 0; i < TrophyStepit.Count; i++)
		{
			if (xp >= TrophyStepit[i].getStep())
				myName = TrophyStepit[i].getName();
		}

		return myName;
	}

	public int getXPForTrophyLevel(int level)
	{
		int xpForLevel = 0;
		// The result is the threshold of the level below. Level 1 gives 0 and level 7 gives 750,
		// while level 0 or anything past the list gives 0.
		int levelref = level - 1;

		if (levelref >= 0 && TrophyStepit.Count > levelref && TrophyStepit[levelref] != null)
			xpForLevel = TrophyStepit[levelref].getStep();

		return xpForLevel;
	}

	bool nothingAvailable = false;

	//collect the items not yet purchased that the player can afford with the stashed money
	public List<MoneyStep> AffordableForPlayer() {
		List<MoneyStep> affordabltys = new List<MoneyStep>();

		bool skip = false;

		foreach (MoneyStep step in stepit) {

			skip = false;

			if (step.type == 1 && getVehiclePurchaseStatus(step.index) ||
				step.type == 3 && getWeaponPurchaseStatus(step.index) ||
				step.type == 4 && getModPurchaseStatus(step.index) )
			{
				skip = true;
			}

				if (!skip && step.getStep () <= GameManager.Instance.getStashMoney ()) {
					affordabltys.Add (step);
				}

		}

		// When nothing is affordable, a placeholder with price 0 and index 9999 is added, so
		// callers can always read element 0. NothingAvailable tells the two cases apart.
		if (affordabltys.Count < 1)
		{
			nothingAvailable = true;
			affordabltys.Add(new MoneyStep("-", 0, 0, 9999));
		}
		else
		{
			nothingAvailable = false;
		}

		return affordabltys;

	}

	public bool NothingAvailable()
	{
		return nothingAvailable;
	}

	public void CheckAffordableItems()
	{
	}

	int nextAdID = 0;

	//return how much it costs to buy the attempted purchase item
	public int getItemPrice(string itemName)
	{
		int price = 0;

		// The result is 0 when the item is not affordable or not listed. If a name appears twice,
		// the last match wins.
		foreach (MoneyStep step in AffordableForPlayer())
		{
			if (step.getName() == itemName)
			{
				price = step.getStep();
			}
		}

		return price;
	}

	//return an item which is affordable for player, no idea why i made two functions with almost same purpose
	public string getAdForItem()
	{
		string txt = string.Empty;

		// Each call moves to the next affordable item and wraps to 0 when the list is shorter.
		if (nextAdID < 0 || nextAdID >= AffordableForPlayer().Count)
		{
			nextAdID = 0;
		}


		if(AffordableForPlayer() != null)
			txt = AffordableForPlayer()[nextAdID].getPriceTag();

		nextAdID++;


		return txt;
	}

	public string getCheapestItemName()
	{
		string cheapest = "N/A";
		// If only the placeholder is present, its price of 0 wins and "-" is returned.
		int myValue = 999999;

		foreach (MoneyStep step in AffordableForPlayer())
		{
			if (step.getStep() < myValue)
			{
				myValue = step.getStep();
				cheapest = step.getName();

			}
		}

		return cheapest;
	}

	public string getMostExpensiveItemName()
	{
		string expensive = "N/A";
		// Starting at 1 means the placeholder never wins, so "N/A" comes back when nothing is
		// affordable.
		int myValue = 1;

		foreach (MoneyStep step in AffordableForPlayer())
		{
			if (step.getStep() > myValue)
			{
				myValue = step.getStep();
				expensive = step.getName();

			}
		}

		return expensive;
	}
}
