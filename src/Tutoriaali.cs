/*
 * Shows tutorial hints as an uppercase title and subtitle while play is paused. One instance,
 * reached through Instance, steps through fixed phase arrays with NextPhase or shows a single
 * custom hint with SetPhase. Pause(true) sets Time.timeScale to 0, requests bullet time, lowers
 * audio pitch and shows a continue button; Update counts down and unpauses when the hint's time
 * runs out. Once a second it checks the active input device and rebuilds the control hints from
 * current bindings, so the text matches a PlayStation pad, an Xbox pad, a keyboard or a generic
 * device.
 */
using UnityEngine;
using System.Collections;

using InControl;

public class Tutoriaali : MonoBehaviour
{

    InputDevice inputDevice;

    /// <summary>
    /// Continue button shown only while a hint is paused.
    /// </summary>
    public GameObject nappi;
    public TextMesh napinTeksti;
    public Renderer bg;
    public TextMesh maintitle, subtitle;

    private bool isPaused;
    private int currentPhase;

    public static Tutoriaali Instance = null;

    bool playstation;
    bool xbox;
    bool keyboard;
    bool disabled;

    private IEnumerator coroutine;

    /// <summary>
    /// True while a SetPhase hint is up, so Update does not replace its text with phase-array text;
    /// cleared on unpause.
    /// </summary>
    bool manual = false;
    /// <summary>
    /// Allows one SetPhase hint per instance.
    /// </summary>
    bool manualPhaseDone = false;

    public bool getPauseStatus()
    {
        return isPaused;
    }

    /// <summary>
    /// Game-time seconds a hint stays up; textEndTime starts far ahead but is reset on each pause.
    /// </summary>
    float textDelay = 1.2f;
    float textEndTime = 999;

    string currentBigText = string.Empty;
    string currentSmallText = string.Empty;

    /// <summary>
    /// Indexed by currentPhase; entries 0 and 9 are empty, and index 9 serves as the finished
    /// state. Phase 7 (Length-3) chains to phase 8 (Length-2) through HintEscape.
    /// </summary>
    string[] otsikkoTekstit = {string.Empty,"MOVING AROUND: BASICS","MOVING AROUND: ADVANCED",
        "FIND A ROBBERY","TRANSPORT ROBBERS TO THEIR GOAL","HEIST FINISHED!","TRANSPORT ROBBERS TO THEIR GOAL",
        "MULTIPLIER INCREASED!","ESCAPE THE AREA",string.Empty};

    /// <summary>
    /// Parallel to the title array; bracketed placeholders here and in the other hint arrays are
    /// replaced by OhjainTarkistus when GamepadManager exists.
    /// </summary>
    string[] ohjeTekstit = {string.Empty,"Drive your car with gamepad TRIGGERS and LEFT STICK","Use TURBO by pressing [ACTION1] \nand HANDBRAKE by pressing [ACTION3]",
        "Red arrow points to nearest robbery target.","Green arrow points to the exit point.\nWatch out for cops!","For each succesful heist your bonus gets multiplied.\nKeep going to increase the multiplier.",
        "This is your 2nd heist in-a-row, \nso the reward will be higher.","You finished another heist and got the bonus multiplier pumped to 2X.","You can escape by discovering an exit route.",
        string.Empty};

    string[] ohjeTekstitPLAYSTATION = {string.Empty,"Drive your car with gamepad TRIGGERS and LEFT STICK","Use TURBO by pressing CROSS \nand HANDBRAKE by pressing SQUARE",
        "Red arrow points to nearest robbery target.","Green arrow points to the exit point.\nWatch out for cops!","For each succesful heist your bonus gets multiplied.\nKeep going to increase the multiplier.",
        "This is your 2nd heist in-a-row, \nso the reward will be higher.","You finished another heist and got the bonus multiplier pumped to 2X.","You can escape by discovering an exit route.",
        string.Empty};

    string[] ohjeTekstitXBOX = {string.Empty,"Drive your car with gamepad TRIGGERS and LEFT STICK","Use TURBO by pressing GREEN (A) \nand HANDBRAKE by pressing BLUE (X)",
        "Red arrow points to nearest robbery target.","Green arrow points to the exit point.\nWatch out for cops!","For each succesful heist your bonus gets multiplied.\nKeep going to increase the multiplier.",
        "This is your 2nd heist in-a-row, \nso the reward will be higher.","You finished another heist and got the bonus multiplier pumped to 2X.","You can escape by discovering an exit route.",
        string.Empty};

    string[] ohjeTekstitKB = {string.Empty,"Drive your car with keys: [W], [S], [A], [D]","Use TURBO by pressing [LEFT SHIFT] \nand HANDBRAKE by pressing [SPACEBAR]",
        "Red arrow points to nearest robbery target.","Green arrow points to the exit point.\nWatch out for cops!","For each succesful heist your bonus gets multiplied.\nKeep going to increase the multiplier.",
        "This is your 2nd heist in-a-row, \nso the reward will be higher.","You finished another heist and got the bonus multiplier pumped to 2X.","You can escape by discovering an exit route.",
        string.Empty};

    /// <summary>
    /// Replaced by GameManager's bullet-time scale in Start.
    /// </summary>
    float bulletTimeSpeed = 0.17f;
    float bulletTimeDuration = 7.0f;


    /// <summary>
    /// The first instance runs Start at once, so setup happens during Awake.
    /// </summary>
    public void Awake()
    {
        //Check if instance already exists
        if (Instance == null)
        {
            //if not, set instance to this
            Instance = this;
            Instance.Start();

        }
        //If instance already exists and it's not this:
        else if (Instance != this)
        {
            //Then destroy this, so there is only ever one tutorial instance.
            Destroy(gameObject);
        }
    }
	/// <summary>
	/// When the tutorial is complete and the player has disabled it, Disable destroys the object
	/// before any other setup.
	/// </summary>
	void Start ()
	{
		if(maintitle == null)
        {
            maintitle = gameObject.GetComponent<TextMesh>();
        }
        if (bg != null)
        {
            bg.enabled = false;
        }
        if (GameManager.Instance != null)
        {

            if (GameManager.Instance.getCompleteStatus("tutorial")) //play only once
            {
                if (PlayerPrefsX.GetBool("tutorialDisabled") && !disabled){
                    Disable();
                    return;
                }
            }
        }
        if (GameManager.Instance != null)
        {
            bulletTimeSpeed = GameManager.Instance.getBulletTimeScale();
        }
        // Stretches the hint time to match slow motion, for example 1.2 / 0.17 gives about 7.06.
        bulletTimeDuration = textDelay / bulletTimeSpeed;
        InvokeRepeating("OhjainTarkistus", 0.0f, 1.0f);
	}

    /// <summary>
    /// Device names containing "XBox" or "PlayStation" pick those texts, a name containing "None"
    /// picks keyboard texts, and anything else uses the generic texts. Keyboard texts read bindings
    /// with second argument 0 and pad texts with 1.
    /// </summary>
    void OhjainTarkistus()
    {
        inputDevice = InputManager.ActiveDevice;
        string device = inputDevice.Name;
        if (device.Contains("XBox"))
        {
            playstation = false;
            xbox = true;
            keyboard = false;
        }
        else if (device.Contains("PlayStation"))
        {
            playstation = true;
            xbox = false;
            keyboard = false;
        }
        else if (device.Contains("None"))
        {
            playstation = false;
            xbox = false;
            keyboard = true;
        }
        else
        {
            playstation = false;
            xbox = false;
            keyboard = false;
        }
        if (GamepadManager.Instance != null)
        {
            ohjeTekstitKB[1] = "Drive your car with keys: [" + GamepadManager.Instance.getBindingName(6, 0).ToUpper() + "], [" + GamepadManager.Instance.getBindingName(7, 0).ToUpper() + "], [" + GamepadManager.Instance.getBindingName(4, 0).ToUpper() + "], [" + GamepadManager.Instance.getBindingName(5, 0).ToUpper() + "]";
            ohjeTekstitKB[2] = "Use TURBO by pressing [" + GamepadManager.Instance.getBindingName(0, 0).ToUpper() + "] \nand HANDBRAKE by pressing [" + GamepadManager.Instance.getBindingName(1, 0).ToUpper() + "]";
            ohjeTekstitPLAYSTATION[2] = "Use TURBO by pressing " + GamepadManager.Instance.getBindingName(0, 1).ToUpper() + " \nand HANDBRAKE by pressing " + GamepadManager.Instance.getBindingName(1, 1).ToUpper() + "";
            ohjeTekstitXBOX[2] = "Use TURBO by pressing " + GamepadManager.Instance.getBindingName(0, 1).ToUpper() + " \nand HANDBRAKE by pressing " + GamepadManager.Instance.getBindingName(1, 1).ToUpper() + "";
            ohjeTekstit[2] = "Use TURBO by pressing " + GamepadManager.Instance.getBindingName(0, 1).ToUpper() + " \nand HANDBRAKE by pressing " + GamepadManager.Instance.getBindingName(1, 1).ToUpper() + "";
        }
    }

    /// <summary>
    /// With no custom hint, a paused frame shows the text chosen on the previous frame and then
    /// picks this frame's from the current phase and device; an unpaused frame clears the display.
    /// </summary>
    void Update()
    {
        
        if (!manual)
        {
            if (isPaused)
            {
                
                Otsake(currentBigText);
                Ohje(currentSmallText);
                currentBigText = otsikkoTekstit[currentPhase];
                if (playstation)
                {

                    currentSmallText = ohjeTekstitPLAYSTATION[currentPhase];
                }
                else if (xbox)
                {

                    currentSmallText = ohjeTekstitXBOX[currentPhase];

                }
                else if (keyboard)
                {

                    currentSmallText = ohjeTekstitKB[currentPhase];

                }
                else
                {

                    currentSmallText = ohjeTekstit[currentPhase];

                }

            }
            else
            {
                Reset(); 
            }
        }
		if (Time.time < textEndTime && isPaused) {
			// Remaining game time divided by the bullet-time scale gives the countdown, for
			// example 1.2 / 0.17 rounds up to 8.
			int left = (int)Mathf.Ceil((textEndTime - Time.time) / bulletTimeSpeed);
			if (napinTeksti != null) {
                napinTeksti.text = "CONTINUE..."+left;
			}
		} else {
			if(isPaused){
			Pause(false);
			}
			Reset();
		}
    }

    /// <summary>
    /// Toggles the pause without requesting bullet time, clearing the custom-hint flag or chaining
    /// to the escape hint.
    /// </summary>
    public void Pause()
    {
        
        isPaused = !isPaused;
		Time.timeScale = isPaused ? 0 : GameManager.Instance.getRegularTimeScale();
		if (isPaused) {
			textEndTime = Time.time+textDelay;
            MyDebug.Log("Tutorial paused.");
			if(SoundManager.Instance!=null){
				SoundManager.Instance.PitchAll(0.8f);
			 	SoundManager.Instance.SlowMo();
			}
			nappi.SetActive(true);
		}
		else{ 
            MyDebug.Log("Tutorial Unpaused.");
			if(SoundManager.Instance!=null){
				SoundManager.Instance.PitchAll(1f);
			}
			nappi.SetActive(false);
		}
        
    }
    /// <summary>
    /// Restores normal time, bullet time and pitch before destroying the object, since
    /// Time.timeScale and audio pitch are global.
    /// </summary>
    public void Disable()
    {
        disabled = true;
        isPaused = false;
        Time.timeScale = GameManager.Instance.getRegularTimeScale();
        GameManager.Instance.BulletTimeStop();
        MyDebug.Log("Tutorial disabled.");
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PitchAll(1f);
        }
        manual = false;
        nappi.SetActive(false);
        Destroy(gameObject);
    }

    /// <summary>
    /// Unpausing phase 7 schedules the escape hint three seconds later.
    /// </summary>
    public void Pause(bool paused)
    {
        isPaused = paused;
        Time.timeScale = isPaused ? 0 : GameManager.Instance.getRegularTimeScale();
        if (isPaused)
        {
            GameManager.Instance.BulletTime(bulletTimeDuration); 
            textEndTime = Time.time + textDelay;
            MyDebug.Log("Tutorial paused.");
            if (SoundManager.Instance != null)
            {
                SoundManager.Instance.PitchAll(0.8f);
                SoundManager.Instance.SlowMo();
            }
            nappi.SetActive(true);
        }
        else
        {
            GameManager.Instance.BulletTimeStop();
            MyDebug.Log("Tutorial Unpaused.");
            if (SoundManager.Instance != null)
            {
                SoundManager.Instance.PitchAll(1f);
            }
            manual = false;
            nappi.SetActive(false);
            if (currentPhase == otsikkoTekstit.Length-3)
            {
                coroutine = HintEscape(3.0f);
                StartCoroutine(coroutine);
                
            }
        }
        
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the delay stretches under a lowered timeScale.
    /// </summary>
    private IEnumerator HintEscape(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        currentPhase = otsikkoTekstit.Length - 2;
        Otsake(otsikkoTekstit[currentPhase]);
        Ohje(ohjeTekstit[currentPhase]);
        Pause(true);
    }

    /// <summary>
    /// Reset runs before manual is set, so earlier phase text is cleared before the custom title
    /// and subtitle appear.
    /// </summary>
    public void SetPhase(string otsake, string ohje)
    {
        if (manualPhaseDone)
        {
            return;
        }
        manualPhaseDone = true;
        Reset();
        manual = true;
        Otsake(otsake);
        Ohje(ohje);
        Pause(true);
    }
    /// <summary>
    /// Clears the text and advances the phase, clamping at the last empty entry.
    /// </summary>
    public void NextPhase()
    {
        Otsake(string.Empty);
        Ohje(string.Empty);
        currentPhase++;
        if (currentPhase >= otsikkoTekstit.Length)
        {
            currentPhase = otsikkoTekstit.Length-1;
        }
        Pause(true);
    }

    /// <summary>
    /// Jumps to the last empty phase; it does not unpause.
    /// </summary>
    public void EndPhase()
    {
        Reset();
        currentPhase = otsikkoTekstit.Length - 1;
    }

    void Otsake(string teksti)
    {
        maintitle.text = teksti.ToUpper();
    }

    void Reset()
    {
        currentBigText = string.Empty;
        currentSmallText = string.Empty;
        maintitle.text = string.Empty;
        subtitle.text = string.Empty;
        bg.enabled = false;
    }

    /// <summary>
    /// The background is shown only when the subtitle has text.
    /// </summary>
    void Ohje(string teksti)
    {
        subtitle.text = teksti.ToUpper();
        if (teksti.Length > 0)
        {
            bg.enabled = true;
        }
        else
        {
            bg.enabled = false;
        }
    }
}
