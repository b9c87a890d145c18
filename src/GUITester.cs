/*
 * Builds a row of HP markers at start and keeps the HUD texts and bars in step with GameManager
 * every frame. Start creates one marker and background pair per point of max HP under hpRoot.
 * Update redraws the markers only when current HP differs from lastHP, then HUD rewrites the texts
 * and rescales the bars. Optional fields are checked before use, but moneyCurrent, moneyMultiplier
 * and time are not.
 */
using UnityEngine;
using System.Collections.Generic; 

public class GUITester : MonoBehaviour {

	List<GameObject> hpMarkers;
	GameObject[] hpMarkers2; 
	public GameObject hpMarker;
	public GameObject hpMarkerBG;
	public Transform hpRoot;  
	public TextMesh speed;
	public TextMesh hp;
	public TextMesh time; 
	public TextMesh locations;
    public TextMesh moneyCurrent;
    public TextMesh moneyStash;
	public TextMesh targetPlace; 
    public TextMesh moneyMultiplier;
    public TextMesh moneyMultiplierTitle;
    public TextMesh difficulty; 
	public TextMesh resultScreenTitles;
	public TextMesh resultScreen;
	public TextMesh resultScreenLose;
	public TextMesh challengeInfo;
	public TextMesh bagCount; 
	public TextMesh info; 
	public Transform healthBar;
	public Transform catchBar;
	public Transform boostBar; 
	public float progressbarSize = 6f;
	/// <summary>
	/// Last multiplier seen, starting at 0, so any positive multiplier shakes the label on the
	/// first frame.
	/// </summary>
	float localMoneyMultiplier; 
	int maxHP;
	int lastHP;   

	void Start() {
		maxHP = GameManager.Instance.getCurrentMaxHP (); 
		// Sized once from max HP, so UpdateHP never shows more markers than this, whatever HP
		// later reads.
		hpMarkers2 = new GameObject[maxHP];
		for(int i = 0; i < maxHP; i++){
			GameObject tempHP = Instantiate(hpMarker);
			GameObject tempBG = Instantiate(hpMarkerBG);   
			// Markers step right by 1.2 times the marker's x scale, which leaves a gap; e.g. scale
			// 0.5 puts marker 3 at 1.8 units from hpRoot.
			tempHP.transform.position = hpRoot.position + (i * Vector3.right * tempHP.transform.localScale.x * 1.2f);
			tempHP.transform.parent = hpRoot;
			tempHP.SetActive(true);
			hpMarkers2[i] = tempHP;  

			// Backgrounds sit one unit along world forward of their marker and are not stored, so
			// they stay visible at any HP.
			tempBG.transform.position = tempHP.transform.position + Vector3.forward;
			tempBG.transform.parent = hpRoot;
			tempBG.SetActive(true);
		}
		// Seeding lastHP here means UpdateHP first runs only after HP changes; until then every
		// marker made above stays active.
		lastHP = GameManager.Instance.getCurrentHP (); 
	} 
	void Update() {
		// The markers follow the HP as it changes.
		if (lastHP != GameManager.Instance.getCurrentHP ()) {
			lastHP = GameManager.Instance.getCurrentHP ();
			UpdateHP ();
		}
		HUD ();  
	}
	void UpdateHP() {
		
		// Hide all, then show the first current-HP markers; e.g. 3 of 5 HP leaves markers 0 to 2
		// visible.
		for (int i = 0; i < maxHP; i++) {
			hpMarkers2[i].SetActive(false); 
		}
		for (int i = 0; i < GameManager.Instance.getCurrentHP (); i++) {
			// The length check stops an HP above the array size from indexing past the end.
			if (i < hpMarkers2.Length && hpMarkers2[i] && hpMarkers2[i] != null) {
				hpMarkers2[i].SetActive(true); 
			}
		}
	} 
	void HUD() {  
		if (localMoneyMultiplier < GameManager.Instance.getMultiplier ()) {
			// localMoneyMultiplier only rises, so after the multiplier falls, the label shakes
			// again only once it passes the old peak.
			moneyMultiplier.gameObject.SendMessage ("ShakeMe", SendMessageOptions.DontRequireReceiver); 
			localMoneyMultiplier = GameManager.Instance.getMultiplier (); 
		} 
		if (speed) {
			speed.text = GameManager.Instance.getPlayerMagnitude () + " KM/H";
		}
		if (GameManager.Instance.getChaseStatus()) {
			time.text = string.Empty + GameManager.Instance.formattedTime ();
		} else {
			time.text = string.Empty;
		}
		if (hp) {
			hp.text = "HP: " + GameManager.Instance.getCurrentHP ();
		}
		//Current money in the green bag
		moneyCurrent.text = GameManager.Instance.strMoney ();
		//Updating money shown in the stash.
		if (moneyStash) {
			moneyStash.text = "In Stash: " + GameManager.Instance.getStashMoney ();
		}
		moneyMultiplier.text = GameManager.Instance.strMultiplier ();
		if (bagCount) {
			bagCount.text = "Loot: " + GameManager.Instance.getCurrentMoneyBags () + "/" + GameManager.Instance.getCurrentMoneyBagLocations ();
		}
		if (targetPlace && GameManager.Instance != null) {
			targetPlace.text = GameManager.Instance.getTargetPlaceName (); 
		}
		if (healthBar) {
			// Casting to float avoids integer division; e.g. 3 of 4 HP gives 0.75, so with size 6
			// the z scale is 0.05 + 4.5 = 4.55.
			float temp = (float)GameManager.Instance.getCurrentHP () / GameManager.Instance.getCurrentMaxHP ();
			// The 0.05 base keeps each bar a thin sliver at zero instead of a zero scale.
			healthBar.localScale = new Vector3 (1f, 1f, 0.05f + (progressbarSize * temp));
		}
		if (catchBar) {
			catchBar.localScale = new Vector3 (1f, 1f, 0.05f + (progressbarSize * GameManager.Instance.getPoliceArrestPercent ()));
		}
		if (boostBar) {
			boostBar.localScale = new Vector3 (1f, 1f, 0.05f + (progressbarSize * GameManager.Instance.getBoostPercent ()));
		}
	} 
}
