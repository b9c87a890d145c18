/*
 * Merges InControl pads, Unity's legacy keyboard keys and screen touches into one singleton that
 * driving and menu code query for steering, pedals, items and navigation. Each frame Update copies
 * up to four connected InControl devices into the devices array, points inputDevice at the first
 * one and rebinds the two PlayerActions sets to the first two slots. Player one's action set is
 * built with default bindings in Awake and then replaced by any binding string saved in
 * PlayerPrefs. The isBraking flag links BrakeReverse to Accelerate, and MenuLeft and MenuRight set
 * the repeat timers that LeftToggle and RightToggle read.
 */
using UnityEngine;

public class GamepadManager : MonoBehaviour {
	/// <summary>
	/// Holds the same device as devices[0] after each Update; the single-player queries read it and
	/// fall back to the keyboard when it is null.
	/// </summary>
	public InControl.InputDevice inputDevice;
	/// <summary>
	/// Index 0 is built with CreateWithDefaultBindings and is the only set that is saved, loaded
	/// and named; index 1 is constructed plainly and is only tied to devices[1].
	/// </summary>
	public Kontrollit.PlayerActions[] kontrollerit = new Kontrollit.PlayerActions[2];
	/// <summary>
	/// Update fills these four slots in InControl's device order; the per-player methods index it
	/// directly, so playerIndex must be 0 to 3 or the access throws IndexOutOfRangeException.
	/// </summary>
	public InControl.InputDevice[] devices        = new InControl.InputDevice[4];

	/// <summary>
	/// Earliest realtimeSinceStartup at which a held right input may repeat in RightToggle;
	/// MenuRight sets it and MenuLeft zeroes it.
	/// </summary>
	private float nextClickRight;
	/// <summary>
	/// Left counterpart: MenuLeft sets it and MenuRight zeroes it.
	/// </summary>
	private float nextClickLeft;
	private float treshold = 0.75f; //threshold for the analog control

	/// <summary>
	/// BrakeReverse sets this and Accelerate reads it, so gas stays cut even after the fingers drop
	/// back to one, until BrakeReverse next runs without brake input or GameManager reports
	/// isProhibited.
	/// </summary>
	private bool isBraking;
	private bool playstation;
	private bool xbox;
	private bool keyboard;

	/// <summary>
	/// The first Awake sets this; any later copy destroys its own game object.
	/// </summary>
	public static GamepadManager Instance=null;

	/// <summary>
	/// Each label array is indexed by the buttonIndex given to the CtrlDependent methods, which
	/// only check buttonIndex &lt; 4, so every array must keep four entries.
	/// </summary>
	private string[] buttonNamesGeneric = new string[] { "ACTION1", "ACTION2", "ACTION3", "ACTION4" };
	private string[] buttonNamesPlayStation = new string[] { "<color=#0033FFFF>(X)</color>", "<color=#FF3300FF>(O)</color>", "(SQUARE)", "(TRIANGLE)" };
	private string[] buttonNamesXbox = new string[] { "<color=#00FF00FF>(A)</color>", "<color=#FF3300FF>(B)</color>", "<color=#FF3300FF>(X)</color>", "<color=#FF9900FF>(Y)</color>" };
	private string[] buttonNamesKeyboard = new string[] { "<color=#00FF00FF>ENTER</color>", "<color=#FF3300FF>ESC</color>", "SPACE", "[E]" };
	/// <summary>
	/// Keyboard labels for play; CtrlDependentButtonNameInGame uses them instead of the menu
	/// keyboard set above.
	/// </summary>
	private string[] buttonNamesKeyboardInGame = new string[] { "<color=#00FF00FF>Left Shift</color>", "<color=#00FF00FF>[E]</color>", "<color=#00FF00FF>SPACE</color>", "<color=#00FF00FF>[Q]</color>" };

	//2015: let's tailor the hint as well. This is used in the end-of-game menus.
	private string continueButtonNameGeneric = "(ACTION1)"; 
	private string continueButtonNamePlayStation = "(X)";
	private string continueButtonNameXbox = "(A)";
	private string continueButtonNameKeyboard = "[SPACE]";

	/// <summary>
	/// Only stored and returned by setMultiplay and getMultiplay; starts true.
	/// </summary>
	private bool p2Shooter = true;

	/// <summary>
	/// Seconds between repeats of a held left or right in the toggles; compared with
	/// realtimeSinceStartup, so Time.timeScale does not affect it.
	/// </summary>
	private float clickDelay = 0.3f; //used with the menu button

	void Awake() {
		// The first instance becomes the singleton, a later one destroys its own game object, and
		// DontDestroyOnLoad keeps the object through scene loads.
		if(Instance==null) {
			Instance = this;
		} else if(Instance!=this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);

		// The default set has to exist before LoadBindings, because loading dereferences
		// kontrollerit[0] and writes the saved bindings into it.
		kontrollerit[0] = Kontrollit.PlayerActions.CreateWithDefaultBindings();
		LoadBindings();

		// Update reassigns both devices every frame, so these assignments are only starting
		// values.
		kontrollerit[0].Device    = devices[0];

		kontrollerit[1] = new Kontrollit.PlayerActions();
		kontrollerit[1].Device    = devices[1];

		// Minimum finger separation in pixels is a fifth of the screen height, at least 20: a
		// 1080-pixel screen gives 216, a 90-pixel screen gives 18, which is raised to 20.
		minFingerDistance = Screen.height/5;
		if(minFingerDistance<20){
			minFingerDistance=20;
		}
	}

	/// <summary>
	/// Returns a short label for player one's binding, N/A when either index is past the end of its
	/// list, and never more than 11 characters; the indexes must not be negative.
	/// </summary>
	public string getBindingName(int actionIndex, int bindingIndex){

		string bindingText = "N/A";

		if(kontrollerit[0].Actions.Count>actionIndex){
			if(kontrollerit[0].Actions[actionIndex].Bindings.Count>bindingIndex){
				bindingText = ""+kontrollerit[0].Actions[actionIndex].Bindings[bindingIndex].Name;
			}
		}

		// The replacements run in order, so the spaced and unspaced forms of a name map to the
		// same short form, Alt Control is removed before Control becomes Ctrl, and the last pass
		// closes gaps the others leave, for example RightStick Up becomes RS  Up and then RS Up.
		bindingText = bindingText.Replace("Left Stick Left"  , "LS Left" );
		bindingText = bindingText.Replace("Left Stick Right" , "LS Right");
		bindingText = bindingText.Replace("LeftStickLeft"    , "LS Left" );
		bindingText = bindingText.Replace("LeftStickRight"   , "LS Right");
		bindingText = bindingText.Replace("RightStick"       , "RS " );
		bindingText = bindingText.Replace("Right Trigger"    , "RT" );
		bindingText = bindingText.Replace("Left Trigger"     , "LT" );
		bindingText = bindingText.Replace("RightTrigger"     , "RT" );
		bindingText = bindingText.Replace("LeftTrigger"      , "LT" );
		bindingText = bindingText.Replace("Left Bumper"      , "LB" );
		bindingText = bindingText.Replace("Right Bumper"     , "RB" );
		bindingText = bindingText.Replace("LeftBumper"       , "LB" );
		bindingText = bindingText.Replace("RightBumper"      , "RB" );
		bindingText = bindingText.Replace("Alt Control "     , string.Empty );
		bindingText = bindingText.Replace("Graphic"          , "Gr" );
		bindingText = bindingText.Replace("Control"          , "Ctrl" );
		bindingText = bindingText.Replace("  "               , " " );

		// Example: Left Stick Up matches no rule and has 13 characters, so it is cut to "Left
		// Stick " at 11.
		if(bindingText.Length>11){
			bindingText = bindingText.Substring(0, 11);
		}

		return bindingText;
	}

	//2014 Load & Save bindings
	public void ResetBindings()
	{
		// Resets player one's actions and writes the result to PlayerPrefs at once, so the next
		// LoadBindings reads the reset state.
		kontrollerit[0].Reset();
		SaveBindings();
	}

	private void SaveBindings()
	{
		// Only player one's set is persisted, as the binding string under the Bindings key.
		var data = kontrollerit[0].Save();
		PlayerPrefs.SetString("Bindings", data);
	}

	public void LoadBindings()
	{
		// With no saved key the bindings are left as they are, which in Awake means the defaults.
		if (PlayerPrefs.HasKey("Bindings"))
		{
			var data = PlayerPrefs.GetString("Bindings");
			kontrollerit[0].Load(data);
		}
	}

	private void DebugBindings(){
		
		int j = kontrollerit[0].Actions.Count;
		for(int i=0; i<j; i++){
			Debug.Log(""+i+" - "+kontrollerit[0].Actions[i].Name);
		}
	}

	/// <summary>
	/// Counts every attached InControl device, not just the four kept in devices; the keyboard-only
	/// checks below run only when it is zero.
	/// </summary>
	public int getDeviceCount ()
	{
		return InControl.InputManager.Devices.Count;
	}

	/// <summary>
	/// Refreshed every frame so hot-plugged devices are picked up. A slot is never cleared when its
	/// device count drops, and devices past the array's 4 slots are not kept.
	/// </summary>
	void Update() {
		int j = InControl.InputManager.Devices.Count;
		for(int i=0; i<j && i<devices.Length; i++){
			devices[i] = InControl.InputManager.Devices[i];
		}
		// Menu and single-player queries follow whichever device InControl lists first.
		inputDevice = devices[0];

		kontrollerit[0].Device = devices[0];
		kontrollerit[1].Device = devices[1];
	}

	public void setMultiplay(bool asetus){
		p2Shooter = asetus;
	}

	public bool getMultiplay(){
		return p2Shooter;
	}

	/// <summary>
	/// A wins when both keys are held: -1 for A, else 1 for D, else 0. Unlike the KB methods
	/// further down, it reads the keys even when a device is attached.
	/// </summary>
	public float KBHorizontal ()
	{
		int returnValue = 0;
		if (Input.GetKey (KeyCode.A)) {
			returnValue = -1;
		} else if (Input.GetKey (KeyCode.D)) {
			returnValue = 1;
		}

		return returnValue;
	}

	/// <summary>
	/// Returns 0 when there is no device, so callers need no null check.
	/// </summary>
	public float HorizontalRightStick(){
		if(inputDevice!=null){
			return inputDevice.RightStickX;
		}else{
			return 0;
		}
	}

	public float VerticalRightStick(){
		if(inputDevice!=null){
			return inputDevice.RightStickY;
		}else{
			return 0;
		}
	}

	/// <summary>
	/// True on the frame the first device's left trigger goes down or Q is pressed; Q is read even
	/// when a pad is attached.
	/// </summary>
	public bool LeftTrigger(){
		
		if(inputDevice!=null){
			if(inputDevice.LeftTrigger.WasPressed){
				return true;
			}
		}

		if (Input.GetKeyDown (KeyCode.Q)) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Same edge test for the right trigger, with E as the key.
	/// </summary>
	public bool RightTrigger(){
		
		if(inputDevice!=null){
			if(inputDevice.RightTrigger.WasPressed){
				return true;
			}
		}

		if (Input.GetKeyDown (KeyCode.E)) {
			return true;
		}

		return false;
	}

	public float PhotoModeVertical(){
		float returnValue = 0;
		return returnValue;
	}

	public float PhotoModeMoveForward(){
		float returnValue = 0;
		return returnValue;
	}

	public float PhotoModeMoveBackward(){
		float returnValue = 0;
		return returnValue;
	}

	public float PhotoModeRotate(){
		float returnValue = 0;
		return returnValue;
	}

	/// <summary>
	/// Aim for one player from that slot's right stick, 0 while the slot is empty.
	/// </summary>
	public float getShootAimX (int playerIndex)
	{
		if (devices[playerIndex] != null) {
			return devices[playerIndex].RightStickX;
		} else {
			return 0;
		}
	}

	public float getShootAimY (int playerIndex)
	{
		if (devices[playerIndex] != null) {
			return devices[playerIndex].RightStickY;
		} else {
			return 0;
		}
	}

	//2016: Control scheme changes to support also Touch Controls.
	public float Steering(){

		// Returns a value from -1 to 1: one touch steers by screen half, two or more touches steer
		// only when the fingers sit in opposite quadrants, and with no touch the value is player
		// one's Move X.
		int touchCount = Input.touchCount;
		if (touchCount == 1) 
		{
			// Get the touch
			Touch t = Input.touches[0];

			// touchCount is 1 in this branch, so the result is exactly -1 for the left half and +1
			// otherwise.
			if(t.position.x < (Screen.width/2)){
				return (-1.0f/Input.touchCount); // Steer left
			}else{
				return (1.0f/Input.touchCount); // Steer right
			}
		} 
		else 
		{
			// When three or more fingers are down, only the first two touches are used.
			if (touchCount >= 2) {

				// Get the two touches
				Touch touch1 = Input.touches [0];
				Touch touch2 = Input.touches [1];

				//How far apart are the fingers?
				float yDist = touch1.position.y - touch2.position.y;

				// The fingers must be more than minFingerDistance apart vertically, more than 216
				// pixels on a 1080-pixel screen, or steering is 0.
				if (Mathf.Abs (yDist) > minFingerDistance) { //YES, fingers are on two lanes safely.

					// Left finger low with right finger high gives -1, and left high with right
					// low gives +1, whichever touch index each finger has; a finger exactly on a
					// centre line matches no branch and gives 0.
					if (touch1.position.x < Screen.width / 2) { //1st touch within left lane
						if (touch2.position.x > Screen.width / 2) { //2nd touch within right lane

							if (touch1.position.y < Screen.height / 2) { //1st touch low, 2nd touch high
								if (touch2.position.y > Screen.height / 2) {
									return -1.0f;
								}
							}
							if (touch1.position.y > Screen.height / 2) { //1st touch high, 2nd touch low
								if (touch2.position.y < Screen.height / 2) {
									return 1.0f;
								}
							}

							return 0; //fingers on left&right sides but not on opposite halves vertically. skip steering.

						}
					}

					if (touch1.position.x > Screen.width / 2) { //1st touch right lane
						if (touch2.position.x < Screen.width / 2) { //2nd touch left lane

							if (touch1.position.y < Screen.height / 2) { //1st touch low, 2nd touch high
								if (touch2.position.y > Screen.height / 2) {
									return 1.0f;
								}
							}
							if (touch1.position.y > Screen.height / 2) { //1st touch high, 2nd touch low
								if (touch2.position.y < Screen.height / 2) {
									return -1.0f;
								}
							}

							return 0; //fingers on left&right sides but not on opposite halves vertically. skip steering.

						}
					}

					return 0; //two fingers not on left&right sides.

				} else {
					return 0; //two fingers too close to each other.
				}
			} else {
				// No touch at all: steering comes from player one's Move action.
				if (kontrollerit [0] != null) {
					return kontrollerit [0].Move.X;
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// Awake recomputes this from the screen height; Steering uses it for the two-finger test and
	/// Handbrake for the swipe length.
	/// </summary>
	int minFingerDistance = 20;

	/// <summary>
	/// Start point of the current single touch, set by Handbrake on TouchPhase.Began.
	/// </summary>
	Vector2 touchOrigin = -Vector2.one;

	/// <summary>
	/// Gas is on by default: 1 unless a brake is active or two or more fingers are down, and then 1
	/// only while GameManager reports isProhibited, which also clears isBraking. After a two-finger
	/// brake with one finger left, this returns 0 until BrakeReverse runs without brake input.
	/// </summary>
	public float Accelerate(){
		if (!isBraking && Input.touchCount <= 1) {
			isBraking = false;
			return 1;
		} else {
			if (GameManager.Instance.isProhibited ()) {
				isBraking = false;
				return 1;
			} else {
				return 0;
			}
		}
	}

	/// <summary>
	/// Returns 1, sets isBraking and turns turbo off through GameManager while two or more fingers
	/// are down or player one's BrakeReverse value is above zero; otherwise it clears isBraking and
	/// returns 0.
	/// </summary>
	public float BrakeReverse(){
		if (Input.touchCount >= 2) {
			//two fingers down = double brake pedal pressing (DBPP) + handbrake, avoid using turbo.
			GameManager.Instance.TurboBoost(false);
			//make also sure gas from one finger doesn't propel the car forward.
			isBraking=true;
			return 1;
		} else{
			if (kontrollerit[0]!=null) {

				if (kontrollerit[0].BrakeReverse > 0) {
					GameManager.Instance.TurboBoost (false);
					isBraking = true;
					return 1;
				} else {
					isBraking = false;
					return 0;
				}
			} else {
				return 0;
			}
		}
	} //BrakeReverse-end.

	/// <summary>
	/// Edge-triggered: true only on the frame player one's Turbo action goes down.
	/// </summary>
	public bool TurboBoostWasPressed(){
		if(kontrollerit[0]!=null){
			if(kontrollerit[0].Turbo.WasPressed){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Reports GameManager's current turbo state, not any input.
	/// </summary>
	public bool Boost(){
		return GameManager.Instance.getTurboBoost();
	}

	/// <summary>
	/// Four or more fingers count as a nudge on every frame they are held; otherwise it fires once
	/// per press of the Nudge action.
	/// </summary>
	public bool Nudge(){
		
		if (Input.touchCount>=4){
			return true;
		}else{
			if(kontrollerit[0]!=null){
				if(kontrollerit[0].Nudge.WasPressed){
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// With one touch, true once the finger has slid down more than minFingerDistance from where it
	/// began, and always false on the frame it begins; with no touch or several touches, true while
	/// player one's Handbrake action is held.
	/// </summary>
	public bool Handbrake(){
		
		// Track a single touch as a direction control.
		if (Input.touchCount == 1)
		{   
			bool returnBool=false;

			// Get the touch
			Touch t = Input.touches[0];
			
			// Handle finger movements based on touch phase
			if(t.phase == TouchPhase.Began)
				touchOrigin = t.position;
			else{ //possible TouchPhase:s are Began, Moved, Ended and Canceled
				// Example on a 1080-pixel screen: a touch starting at y 800 and now at 550 gives
				// -250, below -216, so true; moving back to 584 or above makes it false again.
				Vector2 touchEnd = t.position;
				float y = touchEnd.y - touchOrigin.y; //only vertical direction swipe is used.

				if(y<-minFingerDistance){ //only direction opposite of gas is used for braking.
					returnBool = true;
				}
			}		
			return returnBool; 
		}
		else{

			if(kontrollerit[0]!=null){
				if(kontrollerit[0].Handbrake.IsPressed){
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// True while player one's UseItem is held and GameManager is not paused, or while E is held
	/// with no device attached; the E fallback skips the pause check.
	/// </summary>
	public bool UseItem(){

		if(!GameManager.Instance.getPauseStatus()){
			if(kontrollerit[0]!=null){
				if(kontrollerit[0].UseItem.IsPressed){
					return true;
				}
			}
		}

		if(getDeviceCount()<1) {
			if(Input.GetKey(KeyCode.E)){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Press-edge form of UseItem, with no pause check.
	/// </summary>
	public bool UseItemToggle(){
		
		if(kontrollerit[0]!=null){
			if(kontrollerit[0].UseItem.WasPressed){
				return true;
			}
		}
		if(getDeviceCount()<1) {
			if(Input.GetKeyDown(KeyCode.E)){
				return true;
			}
		}   
		return false;
	}

	public bool ChangeMusic(){
		
		if(kontrollerit[0]!=null){
			if(kontrollerit[0].ChangeMusic.WasPressed){
				return true;
			}
		} 
		return false;
	}

	public bool ChangeWeapon(){
		
		if(kontrollerit[0]!=null){
			if(kontrollerit[0].ChangeWeapon.WasPressed){
				return true;
			}
		} 
		return false;
	}

	public bool PhotoModeToggle(){

		return false;
	}

	//2014: For controls remapping use in options menu.
	public bool MenuUp(){

		// Level-triggered: true on every frame the stick is past treshold or the D-pad, Up arrow
		// or W is held, so callers handle repeat themselves.
		if (inputDevice != null) {
			if (inputDevice.LeftStickY > treshold || inputDevice.DPadUp)
				return true;
		}

		if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W)) {
			return true;
		}

		return false;
	}

	public bool MenuDown(){
		
		if (inputDevice != null) {
			if (inputDevice.LeftStickY < -treshold || inputDevice.DPadDown)
				return true;
		}

		if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S)) {
			return true;
		}             

		return false;
	}

	/// <summary>
	/// Fires on a stick push past -0.75, a D-pad press or a Left or A key press. It sets
	/// nextClickLeft clickDelay seconds ahead and zeroes the right timer, so LeftToggle repeats a
	/// held stick about every 0.3 s and switching to right is not delayed.
	/// </summary>
	public bool MenuLeft(){ //hold down

		if(inputDevice!=null){
			if(inputDevice.LeftStickX<-treshold || inputDevice.DPadLeft.WasPressed){
				nextClickLeft = Time.realtimeSinceStartup + clickDelay;
				nextClickRight = 0;
				return true;
			}
		}

		if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)){
			nextClickLeft = Time.realtimeSinceStartup + clickDelay;
			nextClickRight = 0;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Sets nextClickRight and zeroes nextClickLeft, so a quick switch back to left is not held
	/// back.
	/// </summary>
	public bool MenuRight(){
		
		if(inputDevice!=null){
			if(inputDevice.LeftStickX>treshold || inputDevice.DPadRight.WasPressed){
				nextClickRight = Time.realtimeSinceStartup + clickDelay;
				nextClickLeft = 0;
				return true;
			}
		}

		if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)){
			nextClickRight = Time.realtimeSinceStartup + clickDelay;
			nextClickLeft = 0;
			return true;
		}

		return false;
	}

	//2016: Optimized control scheme for AI menu changes.
	public bool MenuLeft(int playerIndex){

		// Per-player form with no repeat timer and no keyboard: true on every frame that player's
		// stick or D-pad is held left.
		if (devices [playerIndex] != null) {
			if (devices [playerIndex].LeftStickX < -treshold || devices [playerIndex].DPadLeft == true) {
				return true;
			}
		}

		return false;
	}

	//2016: Optimized control scheme for AI menu changes.
	public bool MenuRight(int playerIndex){

		if (devices [playerIndex] != null) {
			if (devices [playerIndex].LeftStickX > treshold || devices [playerIndex].DPadRight == true) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Edge-triggered: a D-pad up press or the Up arrow key; unlike MenuUp, the stick and W are
	/// ignored.
	/// </summary>
	public bool UpToggle(){

		if(inputDevice!=null){
			if(inputDevice.DPadUp.WasPressed){
				return true;
			}
		}

		if(Input.GetKeyDown(KeyCode.UpArrow)){
			return true;
		}

		return false;
	}

	public bool DownToggle(){
		
		if(inputDevice!=null){
			if(inputDevice.DPadDown.WasPressed){
				return true;
			}
		}	

		if(Input.GetKeyDown(KeyCode.DownArrow)){
			return true;
		}

		return false;
	}

	/// <summary>
	/// True on a D-pad or Left arrow press, or for a held stick once per clickDelay. Because of the
	/// &amp;&amp;, MenuLeft runs only after the timer has passed and then sets it again.
	/// nextClickLeft starts at 0, so a held stick fires at once, then again on the first call 0.3 s
	/// later.
	/// </summary>
	public bool LeftToggle(){

		if(inputDevice!=null){
			if(inputDevice.DPadLeft.WasPressed){
				return true;
			}
		}
		
		if(Time.realtimeSinceStartup > nextClickLeft && MenuLeft()){
			return true;
		}
		
		if(Input.GetKeyDown(KeyCode.LeftArrow)){
			return true;
		}
		return false;
	}

	public bool RightToggle(){
		
		if(inputDevice!=null){
			if(inputDevice.DPadRight.WasPressed){
				return true;
			}
		}

		if(Time.realtimeSinceStartup > nextClickRight && MenuRight()){
			return true;
		}

		if(Input.GetKeyDown(KeyCode.RightArrow)){
			return true;
		}

		return false;
	}

	/// <summary>
	/// Accepts the first device's Action1, Space, Return or the Submit input button, each on the
	/// frame it goes down; Action1() checks the same inputs.
	/// </summary>
	public bool Confirm(){

		if (inputDevice != null) {
			if (inputDevice.Action1.WasPressed) {
				return true;
			}
		}
				
		if (Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown (KeyCode.Return) || Input.GetButtonDown ("Submit")) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// The first device's Action2 press or Escape.
	/// </summary>
	public bool Cancel(){
		
		if(inputDevice!=null){
			if(inputDevice.Action2.WasPressed){
				return true;
			}
		}

		if(Input.GetKeyDown(KeyCode.Escape)){
			return true;
		}

		return false;
	}

	/// <summary>
	/// No keyboard fallback; only the given player's slot counts.
	/// </summary>
	public bool Action1(int playerIndex){

		if (devices [playerIndex] != null) {
			if (devices [playerIndex].Action1.WasPressed) {
				return true;
			}
		}

		return false;
	}

	public bool Action1(){
		if(inputDevice!=null){
			if(inputDevice.Action1.WasPressed){
				return true;
			}
		}

		if (Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown (KeyCode.Return) || Input.GetButtonDown ("Submit")) {
			return true;
		}

		return false;
	}

	public bool Action2(){
		
		if(inputDevice!=null){
			if(inputDevice.Action2.WasPressed){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Held state, while Action3() reports only the frame of the press.
	/// </summary>
	public bool Action3Pressed(){
		if(inputDevice!=null){
			if(inputDevice.Action3.IsPressed){
				return true;
			}
		}
		return false;
	}

	public bool Action3(){
		
		if(inputDevice!=null){
			if(inputDevice.Action3.WasPressed){
				return true;
			}
		}
		return false;
	}

	public bool LeftBumperIsPressed(){

		if(inputDevice!=null){
			if(inputDevice.LeftBumper.IsPressed){
				return true;
			}
		}
		return false;
	}

	public bool RightBumperIsPressed(){

		if(inputDevice!=null){
			if(inputDevice.RightBumper.IsPressed){
				return true;
			}
		}
		return false;
	}

	public bool LeftBumper(){

		if (inputDevice != null) {
			if (inputDevice.LeftBumper.WasPressed) {
				return true;
			}
		}
		return false;
	}

	public bool RightBumper(){

		if(inputDevice!=null){
			if(inputDevice.RightBumper.WasPressed){
				return true;
			}
		}
		return false;
	}

	public bool LeftBumper(int playerIndex){

		if (devices [playerIndex] != null) {
			if (devices [playerIndex].LeftBumper.WasPressed) {
				return true;
			}
		}

		return false;
	}

	public bool RightBumper(int playerIndex){

		if (devices [playerIndex] != null) {
			if (devices [playerIndex].RightBumper.WasPressed) {
				return true;
			}
		}

		return false;
	}

	public bool Action4Pressed(){
		if(inputDevice!=null){
			if(inputDevice.Action4.IsPressed){
				return true;
			}
		}
		return false;
	}

	public bool Action4(){
		
		if(inputDevice!=null){
			if(inputDevice.Action4.WasPressed){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns false with no device attached, even if Space or Return is pressed; with a device,
	/// the keyboard checks inside Action1 also count.
	/// </summary>
	public bool AnyButton(){
		if(inputDevice == null){
			return false;
		}else if (Action1() || Action2() || Action3() || Action4()){
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// The first device's menu button press; there is no keyboard equivalent.
	/// </summary>
	public bool StartButton(){
		if(inputDevice!=null){
			if(inputDevice.MenuWasPressed){
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Shares Action2 with Cancel and Action2(), so holding the cancel button also reads as
	/// compass.
	/// </summary>
	public bool Compass(){

		if(inputDevice!=null){
			if(inputDevice.Action2.IsPressed){
				return true;
			}
		}

		return false;
	}

	public bool CompassToggle(){
		if(inputDevice!=null) {
			if(inputDevice.Action2.WasPressed){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Each KB method reads its key only when InControl reports no devices, so any attached pad
	/// turns the keyboard off. They check held keys W, S, D, A, Space, Left Shift, E and Q;
	/// KBCompassToggle is the only one that checks for a press.
	/// </summary>
	public bool KBAccel(){
		if(getDeviceCount()<1) {
			if(Input.GetKey(KeyCode.W)){
				return true;
			}
		}
		return false;
	}

	public bool KBBrake(){
		if(getDeviceCount()<1) {
			if(Input.GetKey(KeyCode.S)){
				return true;
			}
		}
		return false;
	}

	public bool KBSteerRight(){
		if(getDeviceCount()<1) {
			if(Input.GetKey(KeyCode.D)){
				return true;
			}
		}	
		return false;
	}

	public bool KBSteerLeft(){
		if(getDeviceCount()<1) {
			if(Input.GetKey(KeyCode.A)){
				return true;
			}
		}
		return false;
	}

	public bool KBHandbrake(){
		if(getDeviceCount()<1) {
			if(Input.GetKey(KeyCode.Space)){
				return true;
			}
		}
		return false;
	}

	public bool KBBoost(){
		if(getDeviceCount()<1) {
			if(Input.GetKey(KeyCode.LeftShift)){
				return true;
			}
		}
		return false;
	}

	public bool KBCompass(){
		if(getDeviceCount()<1) {
			if(Input.GetKey(KeyCode.E)){ 
				return true;
			}
		}
		return false;
	}

	public bool KBCompassToggle(){
		if(getDeviceCount()<1) {
			if(Input.GetKeyDown(KeyCode.E)){ 
				return true;
			}
		}
		return false;
	}

	public bool KBNudge(){
		if(getDeviceCount()<1) {
			if(Input.GetKey(KeyCode.Q)){ 
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Chooses the continue hint from the first device's name: PlayStation spellings first, then
	/// Xbox, then a name containing None gets the keyboard hint, and any other name the generic
	/// one; no device also gives the keyboard hint. Matching is case-sensitive, so a spelling other
	/// than the four listed, such as pLaystation, counts as generic.
	/// </summary>
	public string CtrlDependentContinueButtonName(){
		string buttonName = "BUTTON";
		if(inputDevice!=null){
			if (inputDevice.Name.Contains ("PlayStation") || 
				inputDevice.Name.Contains ("PLAYSTATION") || 
				inputDevice.Name.Contains ("Playstation") || 
				inputDevice.Name.Contains ("playstation")) {
				buttonName = continueButtonNamePlayStation;
			} else if (inputDevice.Name.Contains ("XBox") || 
				inputDevice.Name.Contains ("XBOX") || 
				inputDevice.Name.Contains ("Xbox") || 
				inputDevice.Name.Contains ("xbox")) {
				buttonName = continueButtonNameXbox;
			} else if (inputDevice.Name.Contains ("None")) {
				buttonName = continueButtonNameKeyboard;
			} else {
				buttonName = continueButtonNameGeneric;
			}
		}else{
			buttonName = continueButtonNameKeyboard;
		}

		return buttonName;
	}

	/// <summary>
	/// Uses the same name test, with buttonIndex picking one of four labels; keyboard or no device
	/// uses the in-game key labels. An index of 4 or more returns BUTTON, and a negative index
	/// throws.
	/// </summary>
	public string CtrlDependentButtonNameInGame(int buttonIndex)
	{
		string buttonName = "BUTTON";

		if(buttonIndex<4){

			if(inputDevice!=null){
				if (inputDevice.Name.Contains ("PlayStation") || 
					inputDevice.Name.Contains ("PLAYSTATION") || 
					inputDevice.Name.Contains ("Playstation") || 
					inputDevice.Name.Contains ("playstation")) {
					buttonName = buttonNamesPlayStation [buttonIndex];
				} else if (inputDevice.Name.Contains ("XBox") || 
					inputDevice.Name.Contains ("XBOX") || 
					inputDevice.Name.Contains ("Xbox") || 
					inputDevice.Name.Contains ("xbox")) {
					buttonName = buttonNamesXbox [buttonIndex];
				} else if (inputDevice.Name.Contains ("None")) {
					buttonName = buttonNamesKeyboardInGame [buttonIndex];
				} else {
					buttonName = buttonNamesGeneric [buttonIndex];
				}
			} else {
				buttonName = buttonNamesKeyboardInGame [buttonIndex];
			} 
		}
		return buttonName;
	}

	/// <summary>
	/// Menu form: the same choice, but keyboard or no device uses the ENTER, ESC, SPACE and [E]
	/// labels.
	/// </summary>
	public string CtrlDependentButtonName(int buttonIndex)
	{
		string buttonName = "BUTTON";

		if(buttonIndex<4){

			if(inputDevice!=null){
				if (inputDevice.Name.Contains ("PlayStation") || 
					inputDevice.Name.Contains ("PLAYSTATION") || 
					inputDevice.Name.Contains ("Playstation") || 
					inputDevice.Name.Contains ("playstation")) {
					buttonName = buttonNamesPlayStation [buttonIndex];
				} else if (inputDevice.Name.Contains ("XBox") || 
					inputDevice.Name.Contains ("XBOX") || 
					inputDevice.Name.Contains ("Xbox") || 
					inputDevice.Name.Contains ("xbox")) {
					buttonName = buttonNamesXbox [buttonIndex];
				} else if (inputDevice.Name.Contains ("None")) {
					buttonName = buttonNamesKeyboard [buttonIndex];
				} else {
					buttonName = buttonNamesGeneric [buttonIndex];
				}
			} else {
				buttonName = buttonNamesKeyboard [buttonIndex];
			} 
		}

		return buttonName;
	}
}
