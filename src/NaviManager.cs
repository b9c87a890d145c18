/*
 * Persistent singleton that menu buttons call for navigation and settings. It re-caches the
 * scene's Button-tagged objects on every active-scene change, so gamepad highlight can be cleared
 * and reset to a registered default. Retry, restart, quit and scene jumps go through GameManager
 * and MySceneLoader, and level, challenge, quality, FPS, camera and resolution choices are cycled
 * with wraparound. Selections persist in PlayerPrefs under keys such as SelectedLevel,
 * CurrentLevel and SelectedChallenge, which each selector reads back and rewrites, so those keys
 * are the state shared between calls. A counter-animation flag changes what Retry does, and real
 * retries are counted toward a commercial break.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NaviManager : MonoBehaviour
{
    /// <summary>
    /// Claimed by the first instance to wake; a later copy, such as one from a reloaded scene,
    /// destroys its own GameObject in Awake.
    /// </summary>
    public static NaviManager Instance = null;

	[SerializeField]
	private GameObject[] allButtons; // kaikki valikkoelementit

    private ButtonScriptCS defaultBs; // the starting point when navigating with gamepad
    /// <summary>
    /// Rebuilt wholesale by RegisterSceneButtons. Entries are null for tagged objects that lack a
    /// ButtonScriptCS, which is why UnSelectAll checks each one.
    /// </summary>
    private ButtonScriptCS[] allBs; // cache all buttons in scene

    /// <summary>
    /// True while the reward counter animation runs; Retry then only ends that phase instead of
    /// retrying.
    /// </summary>
    private bool counterAnimation;

    public Dictionary<int, Map> maps;

    /// <summary>
    /// The position in this array is what SelectedLevel stores, and the level selectors wrap over
    /// its length of 5.
    /// </summary>
    private string[] levels = { "desert", "winter", "peaks", "dtroit", "vegas" };
    private string[] challenges = { "arena" };

    private int currLevelIndex; // nykyiset valinnat
    private int currChallengeIndex;

    private int levelCount = 7;
    private int challengeCount = 1;

    /// <summary>
    /// Widths stepped through by ManualResos; the height is derived from the current aspect ratio.
    /// </summary>
    private int[] resos = { 512,640, 720, 960, 1280  };
    private int currentRessi;

    private float menuCamY;

    private void Awake()
    {
        if (Instance == null)
            Instance = this;
        else if (Instance != this)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject); // this prevents these from getting destroyed if game restarts and these are initialized again...
    }

    public void Start()
    {
        MyDebug.Log("NaviManager initialize");
        // Subscribed once for the object's lifetime; the handler re-scans buttons so the cache
        // follows the newly active scene.
        SceneManager.activeSceneChanged += activeSceneChanged;
    }

    private void activeSceneChanged(Scene previousScene, Scene newScene)
    {
        MyDebug.Log("<color=#FFFF00FF>changed to scene:"+newScene.name+"</color>");
        RegisterSceneButtons();
    }

    public void RegisterDefaultButton(ButtonScriptCS dButton) 
    {
        defaultBs = dButton;
    }

    /// <summary>
    /// Clears the highlight on every cached button first, so only the default ends up selected.
    /// Does nothing while no default has been registered.
    /// </summary>
    public void SelectDefaultButton()
    {
        if (defaultBs != null)
        {
            UnSelectAll();
            defaultBs.Select();
        }
    }

    public void RegisterSceneButtons() 
    {
        int buttons = 0;
        allButtons = null;
        // Tag lookup returns active objects tagged Button; the logged count is the length of this
        // array.
        allButtons = GameObject.FindGameObjectsWithTag("Button"); // this is how to find objects with C#
        allBs = new ButtonScriptCS[allButtons.Length];
        if (allButtons != null)
        {
            buttons += allButtons.Length; 
        }
        for (int i = 0; i < allButtons.Length; i++)
        {
            // GetComponent gives null for a tagged object without ButtonScriptCS, and that null
            // stays in the array.
            allBs[i] = allButtons[i].GetComponent<ButtonScriptCS>();
        }
        MyDebug.Log("scene has "+buttons+" buttons.");
    }

    public void UnSelectAll()
    {
        // Fills the cache lazily when it is empty, for example before any scene change has fired.
        if (allBs == null || allBs.Length < 1)
        {
            RegisterSceneButtons();
        }
        for (int i = 0; i < allBs.Length; i++)
        {
            if (allBs[i] != null)
            {
                allBs[i].UnSelect();
            }
        }
    }

	public void Null () {
	}

    public bool getCounterAnimationStatus()
    {
        return counterAnimation;
    }

    public void CounterAnimationPhase(bool status)
    {
        counterAnimation = status;
    }

    /// <summary>
    /// A press during the counter animation only ends it: it plays the prize sound and, if the
    /// total reward is positive, shows it through myGUIString with id 99, then returns without
    /// retrying. For example, a reward of 250 is shown as "$250". Otherwise GameManager is told
    /// about the retry before the scene is reloaded or the commercial is loaded.
    /// </summary>
    public void Retry()
    {
        if (counterAnimation)
        {
            CounterAnimationPhase(false);
            if (SoundManager.Instance != null)
            {
                SoundManager.Instance.OverridePlaySingle(SoundManager.Instance.prize);
            }
            if (GameManager.Instance != null)
            {
                string s = string.Empty;
                if (GameManager.Instance.getTotalReward() > 0)
                {
                    s = "$" + GameManager.Instance.getTotalReward();
                    GameManager.Instance.myGUIString(99, s, new Vector3(-9999, -1f, 4f),false, true);
                }
            }

            return;
        }
        GameManager.Instance.RetryPressed ();
        // Every mainosLimit-th retry goes through the commercial break, which comes back here.
        if (++mainosCounter >= mainosLimit)
        {
            // With a limit of 4, retries one to three reload directly, and the fourth resets the
            // count to 0 and loads the commercial.
            mainosCounter = 0;
            // Written before the load, so it holds the name of the scene being left.
            PlayerPrefs.SetString("commercialEnd", MySceneLoader.loadedLevelName());
            MySceneLoader.LoadLevel("commercial");
            return;
        }
        MySceneLoader.Reload ();
    }

    /// <summary>
    /// Counts real retries only; presses during the counter animation return before the increment.
    /// </summary>
    private int mainosCounter;
    private int mainosLimit = 4;

    /// <summary>
    /// ExitMap runs before leaving when a GameManager exists; title is loaded either way.
    /// </summary>
    public void Quit () {
        if (GameManager.Instance != null) {
            GameManager.Instance.ExitMap();
        }

        MySceneLoader.LoadLevel ("title");
    }

    public void Pause () {
        GameManager.Instance.Pause ();
    }

	public void Save () {
		// Pulls an out-of-range index back to 0 before storing it, so the stored value indexes
		// levels.
		if (currLevelIndex < 0 || currLevelIndex >= levels.Length) {
			currLevelIndex = 0;
		}
		PlayerPrefs.SetInt ("SelectedLevel", currLevelIndex); //save current...
        GameManager.Instance.Save();
	}

	public void Load () {
		// GetInt yields 0 when the key is missing. The value is range-checked and written back so
		// later selectors read a valid index.
		currLevelIndex = PlayerPrefs.GetInt ("SelectedLevel");
		if (currLevelIndex < 0 || currLevelIndex >= levels.Length) {
			currLevelIndex = 0;
		}
		PlayerPrefs.SetInt ("SelectedLevel", currLevelIndex); //save current...
		GameManager.Instance.Load();
	}

	/// <summary>
	/// Aborts the run and restores the regular time scale before reloading, because Time.timeScale
	/// carries over across scene loads.
	/// </summary>
	public void Restart () {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.Abort();
        }

        Time.timeScale = GameManager.Instance.getRegularTimeScale();
		MySceneLoader.Reload ();		
	}

	/// <summary>
	/// Same cleanup as Restart plus ExitMap, all skipped when no GameManager exists.
	/// </summary>
	public void GoTo (string levelname) {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.Abort();
            GameManager.Instance.ExitMap();
            Time.timeScale = GameManager.Instance.getRegularTimeScale();
        }

        MySceneLoader.LoadLevel (levelname);		
	}

	/// <summary>
	/// Jumps straight to a named level. "peaks" stores 2 and "peaks", while a name not in levels
	/// stores 0 and "stageSelect". The loop has no break, so a repeated name would resolve to its
	/// last position. Unlike the stepping overloads, this one flushes PlayerPrefs with Save.
	/// </summary>
	public void LevelSelect (string spesific) {
		int tmpInt = 0;
		string tmpString = "stageSelect";
		for (int i = 0; i < levels.Length; i++) {
			if (levels[i] == spesific) {
				tmpString = spesific;
				tmpInt = i;
			}
		}
		PlayerPrefs.SetInt ("SelectedLevel", tmpInt);
		PlayerPrefs.SetString ("CurrentLevel", tmpString);
        UpgradeManager.Instance.browseItem(tmpString);
        PlayerPrefs.Save();
        MyDebug.Log ("Setting level to: "+tmpString);
	}

	/// <summary>
	/// Steps to the next level with wraparound: a stored 4 (vegas) becomes 5, which is past the
	/// end, so it becomes 0 (desert). The level and challenge counts are refreshed from the arrays
	/// as well.
	/// </summary>
	public void LevelSelect () {

		int tmpInt = PlayerPrefs.GetInt ("SelectedLevel");
		tmpInt++;
		if (tmpInt >= levels.Length) {
			tmpInt = 0;
		}

        // The index is kept 0-based, as Save stores it; getLevelIndex reports it 1-based for
        // display, so stage 0 is reported as 1 of 5.
        currLevelIndex = tmpInt;
        levelCount = levels.Length;

        challengeCount = challenges.Length;

        PlayerPrefs.SetInt ("SelectedLevel", tmpInt);
		PlayerPrefs.SetString ("CurrentLevel", levels[tmpInt]);
        UpgradeManager.Instance.browseItem(levels[tmpInt]);
        MyDebug.Log ("LevelSelect: " + PlayerPrefs.GetString ("CurrentLevel") + ", " + PlayerPrefs.GetInt ("SelectedLevel"));
	}

	/// <summary>
	/// suunta is a signed step. From 0 a step of -1 wraps to 4, and from 4 a step of +1 wraps to 0.
	/// Only one wrap is applied, so steps are expected to be small, such as -1 or +1. The IAP price
	/// for the newly shown level is also stored.
	/// </summary>
	public void LevelSelect (int suunta) {

		int tmpInt = PlayerPrefs.GetInt ("SelectedLevel");
		tmpInt += suunta;
		if (tmpInt >= levels.Length) {
			tmpInt = 0;
		} else if (tmpInt < 0) {
			tmpInt = levels.Length - 1;
		}

        currLevelIndex = tmpInt;
        levelCount = levels.Length;

		PlayerPrefs.SetInt ("SelectedLevel", tmpInt);
		PlayerPrefs.SetString ("CurrentLevel", levels[tmpInt]);		
        UpgradeManager.Instance.browseItem(levels[tmpInt]);
		MyDebug.Log ("NAVIMAN: LevelSelect, " + PlayerPrefs.GetString ("CurrentLevel") + ", " + PlayerPrefs.GetInt ("SelectedLevel"));
        PlayerPrefs.SetString("CurrentIAPPrice", GameManager.Instance.getCurrentIAPPrice());
    }

    /// <summary>
    /// Linear scan over challenges; true on any exact match.
    /// </summary>
    public bool isChallengeMap(string spesific)
    {
        bool found = false;
        for (int i = 0; i < challenges.Length; i++)
        {
            if (challenges[i] == spesific)
            {
                found = true;
            }
        }
        return found;
    }

    /// <summary>
    /// Mirrors LevelSelect(string) for challenges. It also overwrites CurrentLevel, so a later read
    /// of that key yields the challenge name.
    /// </summary>
    public void ChallengeSelect(string spesific)
    {
        int tmpInt = 0;
        string tmpString = "stageSelect";
        for (int i = 0; i < challenges.Length; i++)
        {
            if (challenges[i] == spesific)
            {
                tmpString = spesific;
                tmpInt = i;
            }
        }
        PlayerPrefs.SetInt("SelectedChallenge", tmpInt);
        PlayerPrefs.SetString("CurrentChallenge", tmpString);
        PlayerPrefs.SetString("CurrentLevel", tmpString);
        MyDebug.Log("ChallengeSelect: " + PlayerPrefs.GetString("CurrentLevel") + ", " + PlayerPrefs.GetInt("SelectedLevel"));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// With a single challenge in the list, a stored 0 steps to 1 and wraps back to 0 (arena).
    /// </summary>
    public void ChallengeSelect()
    {
        int tmpInt = PlayerPrefs.GetInt("SelectedChallenge");
        tmpInt++;
        if (tmpInt >= challenges.Length)
        {
            tmpInt = 0;
        }

        // Kept 1-based here, unlike currLevelIndex.
        currChallengeIndex = tmpInt + 1;
        challengeCount = challenges.Length;

        PlayerPrefs.SetInt("SelectedChallenge", tmpInt);
        PlayerPrefs.SetString("CurrentChallenge", challenges[tmpInt]);
        PlayerPrefs.SetString("CurrentLevel", challenges[tmpInt]);
        MyDebug.Log("ChallengeSelect: " + PlayerPrefs.GetString("CurrentLevel") + ", " + PlayerPrefs.GetInt("SelectedLevel"));
    }

    /// <summary>
    /// Same signed step as LevelSelect(int); with one entry, both -1 and +1 land on 0.
    /// </summary>
    public void ChallengeSelect(int suunta)
    {

        int tmpInt = PlayerPrefs.GetInt("SelectedChallenge");
        tmpInt += suunta;
        if (tmpInt >= challenges.Length)
        {
            tmpInt = 0;
        }
        else if (tmpInt < 0)
        {
            tmpInt = challenges.Length - 1;
        }

        currChallengeIndex = tmpInt + 1;
        challengeCount = challenges.Length;

        PlayerPrefs.SetInt("SelectedChallenge", tmpInt);
        PlayerPrefs.SetString("CurrentChallenge", challenges[tmpInt]);
        PlayerPrefs.SetString("CurrentLevel", challenges[tmpInt]);
        MyDebug.Log("ChallengeSelect: " + PlayerPrefs.GetString("CurrentLevel") + ", " + PlayerPrefs.GetInt("SelectedLevel"));
    }

    public int getLevelIndex()
    {
        return currLevelIndex + 1;
    }

    public int getLevelCount()
    {
        return levelCount;
    }

	public void Fullscreen (int suunta) {
	}

	/// <summary>
	/// Ignores direction and always advances one step, wrapping from 1280 back to 512. The height
	/// keeps the current aspect: on 1920x1080 (ratio about 1.778), the 720 step gives round(405.0)
	/// = 405, so 720x405 fullscreen. It waits two frames before reading Screen back, because
	/// SetResolution applies later, so the stored string is the size actually in use.
	/// </summary>
	private IEnumerator ManualResos () {
		currentRessi = PlayerPrefs.GetInt("ResolutionStep");
		currentRessi++;
        if (currentRessi >= resos.Length)
        {
            currentRessi = 0;
        }
		PlayerPrefs.SetInt ("ResolutionStep",currentRessi);
		int w = resos[currentRessi];
		float nativeW = Screen.width;
		float nativeH = Screen.height;
		float aspectRatio = nativeW/nativeH;
		int h = (int) Mathf.Round(w/aspectRatio);
		Screen.SetResolution (w, h, true);
		yield return null;
		yield return null;
		string newReso = Screen.width + "x" + Screen.height;
		PlayerPrefs.SetString ("CurrentResolution", newReso);
	}

	/// <summary>
	/// suunta is unused; every call advances one resolution step.
	/// </summary>
	public void Resolution (int suunta) {
		StartCoroutine (ManualResos ());
	}

	public void Antialiasing (int suunta) {
        MyDebug.Log("antialias setting obselete");
	}

	public void Shadows (int suunta) {
        MyDebug.Log("shadow setting obselete");
	}

    /// <summary>
    /// Wraps over the project's quality levels; passing true applies expensive changes such as
    /// anti-aliasing immediately. The new level is stored under SetQuality.
    /// </summary>
    public void Quality(int suunta) {
		
		int tmpInt = QualitySettings.GetQualityLevel ();
        tmpInt += suunta;
        if (tmpInt < 0) {
            tmpInt = QualitySettings.names.Length - 1;
		} else if (tmpInt >= QualitySettings.names.Length) {
            tmpInt = 0;
		}

        QualitySettings.SetQualityLevel(tmpInt, true);

        PlayerPrefs.SetInt ("SetQuality", tmpInt);
    }

    /// <summary>
    /// Rescales to width limit at the current aspect, and is skipped when either side already
    /// equals limit. For example, 1280x720 with a limit of 960 becomes 960x540.
    /// </summary>
    public void Reso (int limit) {
        if (Screen.width != limit && Screen.height != limit)
        {
            int w = limit;
            float nativeW = Screen.width;
            float nativeH = Screen.height;
            float aspectRatio = nativeW / nativeH;
            int h = (int)Mathf.Round(w / aspectRatio);
            Screen.SetResolution(w, h, true);
        }
    }

    /// <summary>
    /// The toggles ignore suunta and flip the stored bool. This one also sends Activate with the
    /// new value to an object named Camera_FX when one exists.
    /// </summary>
    public void VideoFX(int suunta) {
        bool val = PlayerPrefsX.GetBool("VideoFX");
        val = !val;
        PlayerPrefsX.SetBool("VideoFX", val);
        if (GameObject.Find("Camera_FX") != null) {
            GameObject go = GameObject.Find("Camera_FX");
            go.SendMessage("Activate", val);
        }
        MyDebug.Log("changed VideoFX option to: " + val);
    }

    /// <summary>
    /// Only the stored flag changes here; nothing in this class applies it. The toggles below
    /// follow the same pattern and differ only in key.
    /// </summary>
    public void TiltShift(int suunta) {
        bool val = PlayerPrefsX.GetBool("TiltShift");
        val = !val;
        PlayerPrefsX.SetBool("TiltShift", val);
        MyDebug.Log("changed TiltShift option to: " + val);
    }

    public void MotionBlur(int suunta) {
        bool val = PlayerPrefsX.GetBool("MotionBlur");
        val = !val;
        PlayerPrefsX.SetBool("MotionBlur", val);
        MyDebug.Log("changed MotionBlur option to: " + val);
    }

    public void Bloom(int suunta) {
        bool val = PlayerPrefsX.GetBool("Bloom");
        val = !val;
        PlayerPrefsX.SetBool("Bloom", val);
        MyDebug.Log("changed Bloom option to: " + val);
    }

    public void AmbientOcclusion(int suunta) {
        bool val = PlayerPrefsX.GetBool("AmbientOcclusion");
        val = !val;
        PlayerPrefsX.SetBool("AmbientOcclusion", val);
        MyDebug.Log("changed AmbientOcclusion option to: " + val);
    }

    public void ChromaticAberration(int suunta) {
        bool val = PlayerPrefsX.GetBool("ChromaticAberration");
        val = !val;
        PlayerPrefsX.SetBool("ChromaticAberration", val);
        MyDebug.Log("changed ChromaticAberration option to: " + val);
    }

    public void Noise(int suunta) {
        bool val = PlayerPrefsX.GetBool("Noise");
        val = !val;
        PlayerPrefsX.SetBool("Noise", val);
        MyDebug.Log("changed Noise option to: " + val);
    }

    public void Vignette(int suunta) {
        bool val = PlayerPrefsX.GetBool("Vignette");
        val = !val;
        PlayerPrefsX.SetBool("Vignette", val);
        MyDebug.Log("changed Vignette option to: " + val);
    }

    public void CRTBlur(int suunta) {
        bool val = PlayerPrefsX.GetBool("CRTBlur");
        val = !val;
        PlayerPrefsX.SetBool("CRTBlur", val);
        MyDebug.Log("changed CRTBlur option to: " + val);
    }

    public void Weather(int suunta) {
        bool val = PlayerPrefsX.GetBool("Weather");
        val = !val;
        PlayerPrefsX.SetBool("Weather", val);
        MyDebug.Log("changed Weather option to: " + val);
    }

    public void CarLights(int suunta) {
        bool val = PlayerPrefsX.GetBool("CarLights");
        val = !val;
        PlayerPrefsX.SetBool("CarLights", val);
        MyDebug.Log("changed CarLights option to: " + val);
    }

    public void ExitToSystem() { // one of the main menu options, complete exit out of this game
        Application.Quit();
    }

    /// <summary>
    /// The regular time scale is captured first so it is still at hand after the managers and all
    /// PlayerPrefs are wiped. It is restored before the game restarts from preload.
    /// </summary>
    public void Reset () { // hard save wipe
        MyDebug.Log ("<color=#FF1100>HARD RESET</color>");
        float timeScale = GameManager.Instance.getRegularTimeScale();
        GameManager.Instance.Delete ();
        ChallengeManager.Instance.Delete();
        SoundManager.Instance.Delete ();
        UpgradeManager.Instance.Delete ();
        PlayerPrefs.DeleteAll ();
        Time.timeScale = timeScale;
        MySceneLoader.LoadLevel("preload");
	}

    /// <summary>
    /// Cycles between 30 and 60 fps. A missing stored value, or one outside 30 to 60, leaves index
    /// 1 (60), and a step of 0 counts as +1. For example, stored 30 with step 0 goes from index 0
    /// to 1, giving 60; stored 60 with +1 reaches 2, which wraps to 0, giving 30.
    /// </summary>
    public void FPS(int suunta) {
        int currFPS = 1;
        int[] fpses = { 30, 60};
        int fps = 60;
        if (PlayerPrefs.HasKey("FPS") && PlayerPrefs.GetInt("FPS") >= fpses[0] && PlayerPrefs.GetInt("FPS") <= fpses[1]) {
            fps = PlayerPrefs.GetInt("FPS");
            for(int i = 0; i < fpses.Length; i++) {
                if (fpses[i] == fps) {
                    currFPS = i;
                }
            }
        }
        if (suunta == 0) {suunta = 1;} // default..
        currFPS += suunta;
        if (currFPS < 0) {
            currFPS = fpses.Length - 1;
        } else if (currFPS >= fpses.Length) {
            currFPS = 0;
        }
        fps = fpses[currFPS];
        PlayerPrefs.SetInt("FPS", fps);
        Application.targetFrameRate = fps;
    }

    public void CameraDist(int suunta) {
        // shouldn't modify if is in menu
        if (GameManager.Instance == null) { return; }
        float camDist = GameManager.Instance.getCameraDist();

        // Each step moves the distance by 5 units, so a step of -1 takes 60 to 55.
        GameManager.Instance.setCameraDist(GameManager.Instance.getCameraDist() + (suunta * 5));
    }

    public float getMenuCameraY()
    {
        return menuCamY;
    }

    public void setMenuCameraY(float yHeight)
    {
        menuCamY = yHeight;
    }

    /// <summary>
    /// Finds the preset whose angle exactly equals the current one and defaults to MEDIUM when none
    /// matches. It then steps with wraparound, stores the preset name, and applies both its angle
    /// and its distance. For example, a current angle of -3 with +1 becomes HIGH, giving -19 and a
    /// distance of 64.
    /// </summary>
    public void CameraAngle(int suunta) {
        // shouldn't modify if is in menu
        if (GameManager.Instance == null) { return; }
        string[] angleNames = { "MEDIUM", "HIGH" };
        float[] angles = { -3f, -19f };
        float[] dists = { 58f, 64f};
        int curr = 0;
        float camAngle = GameManager.Instance.getCameraAngle();
        for (int i = 0; i < angles.Length; i++) {
            if (angles[i] == camAngle) { curr = i; }
        }
        curr += suunta;
        if(curr > angles.Length-1) {
            curr = 0;
        } else if (curr < 0) {
            curr = angles.Length - 1;
        }
        curr = Mathf.Clamp(curr, 0, angles.Length - 1);
        PlayerPrefs.SetString("CameraAngleName", angleNames[curr]);
        GameManager.Instance.setCameraAngle(angles[curr]);
        GameManager.Instance.setCameraDist(dists[curr]);
    }
}
