/*
 * Runs one selectable menu button: a TextMesh label, an optional background renderer, and a
 * ButtonType chosen in the Inspector. The ButtonType decides both the label that Tekstit and Start
 * write and the manager call that ClickAction makes. Focus moves by raycasting from the focused
 * button along the direction Ctrl reads from the gamepad or scroll wheel; the button hit gets
 * Select and this one gets UnSelect. A confirm press, or left/right on a list, goes through Click,
 * which checks the popup, photo mode, pause and purchase gates, marks clicking for clickDelay
 * seconds and then runs ClickAction. Unity calls Awake, then OnEnable, then Start, and Start
 * relies on the colors and flags Awake sets.
 */
using System;
using System.Collections;
using DG.Tweening;
using System.Globalization;
using UnityEngine;

/// <summary>
/// One component per button object. Neighbouring buttons find this one through its collider and the
/// "Button" tag, both of which MoveFocus checks, so a button without them cannot receive focus.
/// </summary>
public class ButtonScriptCS : MonoBehaviour
{
    /// <summary>
    /// Unity stores enum fields as their integer value, so inserting or reordering members here
    /// changes the type of every button already set up in a scene. ClickAction switches on this
    /// value for the click behaviour, while Start, OnEnable and Tekstit switch on it for labels and
    /// setup.
    /// </summary>
    public enum ButtonType
    {
        Null,
        Retry,
        Quit,
        SFXVolume,
        MusicVolume,
        Pause,
        Save,
        Load,
        Restart,
        GoTo,
        ExitToSystem,
        Reset,
        LevelSelect,
        LevelStart,
        Resolution,
        Shadows,
        VideoFX,
        Antialiasing,
        FPS,
        CameraDist,
        CameraAngle,
        Quality,
        Vehicle,
        LevelLoader,
        Compass,
        Fullscreen,
        GoBack,
        Weapon,
        TutorialDisable,
        DepthBlur,
        ChallengeSelect,
        ChallengeStart,
        ResetStats,
        UpgradeBrowse,
        UpgradePurchase,
        AmbientVolume,
        MotionBlur,
        Bloom,
        RemapKeys,
        RemapGamepad,
        ResetBindings,
        CRTBlur,
        AmbientOcclusion,
        ChromaticAberration,
        Noise,
        Vignette,
        Weather,
        CarLights,
        PhotoMode,
        Difficulty,
        PerkDeckOrganizer,
        DeckSelect,
        Mod,
        TurboBoost,
        ExitPhotoMode,
        GameCenter,
        Purchase,
        CancelPurchase,
        ConfirmPurchase,
        Language,
        IAP,
        SignOut,
        SignIn
    }

    public ButtonType buttonType;

    /// <summary>
    /// When true, Select and ManualMove pass this button's world y position to
    /// NaviManager.setMenuCameraY as the button gains focus.
    /// </summary>
    public bool setListHeight;

    /// <summary>
    /// A value of 0 or less is the main player. That path reads input through Ctrl() and the Submit
    /// button, shows "GUN:"/"MOD:" labels, and lets Select clear other selections. Higher values
    /// use the per-player gamepad calls and labels such as "P3:" for playerID 2.
    /// </summary>
    public int playerID;

    /// <summary>
    /// Left/right input on a focused list button calls Click with -1 or +1 to step a value instead
    /// of moving focus. Update forces verticalOnly on such buttons so that horizontal input never
    /// also moves focus.
    /// </summary>
    public bool horizontalList;

    public bool uppercase;

    /// <summary>
    /// True while this button holds focus. Update only reads input, and Click only reaches it
    /// through that input, while this is set; Inspector-set true marks the starting button in
    /// Awake.
    /// </summary>
    public bool active;

    /// <summary>
    /// When set, Submit and Action1 no longer click this button, although directional clicks on
    /// horizontal lists still work.
    /// </summary>
    public bool keyConfirmDisabled;

    /// <summary>
    /// Set when focus arrives through Select, and cleared once both input axes return to zero.
    /// Update only moves focus while this is false, so holding a direction moves one step per press
    /// instead of one per frame.
    /// </summary>
    public bool moving;

    public TextMesh myText;

    public Renderer myBg;

    /// <summary>
    /// True from a Click or OverrideClick until Delay sees clickEndTime pass; while set, further
    /// clicks on this button are ignored.
    /// </summary>
    private bool clicking;

    /// <summary>
    /// Time.realtimeSinceStartup value at which the pressed state ends, so the 0.25 second window
    /// still runs out while Time.timeScale is zero during pause.
    /// </summary>
    private float clickEndTime;

    /// <summary>
    /// Realtime of the last Select or ManualMove. Click ignores calls within 0.05 seconds of it, so
    /// the input that moved focus cannot also click the newly focused button.
    /// </summary>
    private float selectionTime;

    /// <summary>
    /// When set, this button ignores input and clicks while UpgradeManager reports the current item
    /// as not purchased.
    /// </summary>
    public bool disableIfNotPurchased;

    /// <summary>
    /// Set in Start for CancelPurchase, ConfirmPurchase and IAP. While UpgradeManager.PopupPhase()
    /// is true, only buttons with this flag react to Update input or clicks.
    /// </summary>
    private bool popupButton;

    /// <summary>
    /// Clears verti before MoveFocus, so this button can only pass focus sideways.
    /// </summary>
    public bool horizontalOnly;

    /// <summary>
    /// Clears horiz before MoveFocus, so this button can only pass focus up or down; Update sets it
    /// on horizontal lists.
    /// </summary>
    public bool verticalOnly;

    /// <summary>
    /// Direction read by Ctrl for this frame: -1, 0 or 1 on each axis, passed to MoveFocus as a
    /// local-space vector.
    /// </summary>
    private int horiz;

    private int verti;

    private AudioSource myAudio;

    /// <summary>
    /// The label is built as prefix + translation of languageKey + suffix in Start and OnEnable;
    /// Tekstit and the browse methods replace it for their types.
    /// </summary>
    public string prefix = string.Empty;

    public string languageKey = "lang_settings";

    public string suffix = string.Empty;

    /// <summary>
    /// Scene or menu name handed to NaviManager.GoTo by GoTo, Language, RemapKeys, RemapGamepad and
    /// Purchase, and to NaviManager.LevelSelect by LevelLoader. GoTo may rewrite it for good when
    /// it is "stageSelect".
    /// </summary>
    public string goDestination = "title";

    private GameObject[] allButtons;

    private bool unavailable;

    private bool mute;

    private bool origTextSizeSet;

    /// <summary>
    /// Text colors by state: index 0 idle, 1 selected, 2 pressed. Awake replaces these defaults,
    /// and every reader checks the length before indexing.
    /// </summary>
    private Color[] fgColors = new Color[] { default(Color), default(Color), default(Color) };

    /// <summary>
    /// Background colors in the same order as fgColors: idle, selected, pressed. Awake fills them
    /// with grey, red and yellow.
    /// </summary>
    private Color[] bgColors = new Color[] { default(Color), default(Color), default(Color) };

    /// <summary>
    /// The inverse of useBg, set in Awake. While true, no method shows, colors or scales the
    /// background.
    /// </summary>
    private bool ignoreBg = true;

    /// <summary>
    /// With a background in use, hides it at rest so that it only appears once Select enables it;
    /// UnSelect hides it again either way.
    /// </summary>
    public bool transparentBg = true;

    /// <summary>
    /// Seconds the pressed colors and the clicking lock last after a click, for example pressed at
    /// realtime 10.0 gives clickEndTime 10.25.
    /// </summary>
    private float clickDelay = 0.25f;

    /// <summary>
    /// horiz and verti are whole numbers, so a threshold of 0.25 only tests whether both are zero.
    /// </summary>
    private float moveTreshold = 0.25f;

    /// <summary>
    /// True by default, so a button reacts only while GameManager.isPaused holds unless the
    /// Inspector clears it for menus used outside pause.
    /// </summary>
    public bool disableIfNotPaused = true;

    private BoxCollider myCol;

    private bool tempDisable;

    public bool useBg;

    /// <summary>
    /// Buttons react in photo mode only when this is set. Start forces it on for ExitPhotoMode so
    /// that photo mode can still be left.
    /// </summary>
    [SerializeField]
    private bool availableInPhotoMode;

    /// <summary>
    /// UpgradeButton on the same object, fetched in Start for UpgradeBrowse and UpgradePurchase and
    /// used by ClickAction for those types.
    /// </summary>
    private UpgradeButton upgButton;

    /// <summary>
    /// Blocks Ctrl from reading directions and blocks UpgradeBrowse from browsing, while confirm
    /// clicks still work.
    /// </summary>
    public bool movementDisabled;

    /// <summary>
    /// Background scale at rest, captured from the background transform in Start.
    /// </summary>
    private Vector3 alkuSkaalaus = Vector3.one;

    /// <summary>
    /// Background scale while focused: alkuSkaalaus times skaalaus, computed in Start.
    /// </summary>
    private Vector3 loppuSkaalaus = Vector3.one;

    /// <summary>
    /// Growth factor used both for loppuSkaalaus and for the uniform scale the Select pulse tweens
    /// to.
    /// </summary>
    private float skaalaus = 1.15f;

    private bool colorReset;

    public bool silent;

    /// <summary>
    /// Placeholder arrows that Awake replaces with MyUtils.asciiLeft() and asciiRight(); the arrows
    /// wrap every browse label.
    /// </summary>
    private string cacheArrowLeft = "<";

    private string cacheArrowRight = ">";

    /// <summary>
    /// Guards ClickAction against running again on this button while one action is still running.
    /// </summary>
    private bool clickingAction;

    /// <summary>
    /// Character size at rest, recorded once by SetOrigTextSize. Select scales it by
    /// highlightTextPercent, so 0.15 becomes 0.18, and UnSelect restores it.
    /// </summary>
    private float origTextSize = 0.15f;

    private float highlightTextPercent = 1.2f;

    /// <summary>
    /// Awake clears this when a GameManager exists. Then SetOrigTextSize never records a size, and
    /// Select and UnSelect leave characterSize untouched.
    /// </summary>
    public bool scaleText = true;

    /// <summary>
    /// Translation of languageKey, fetched in Start. Tekstit prefixes its labels with it, and
    /// OnEnable uses it to restore the ConfirmPurchase label.
    /// </summary>
    private string myTranslation = string.Empty;

    /// <summary>
    /// Popup window that ShowPopup shows or hides and PopupConfirm drives through its Popup
    /// component.
    /// </summary>
    public GameObject popupGO;

    /// <summary>
    /// Gap, in x scale units, above which the background eases toward its target instead of
    /// snapping. With skaalaus 1.15 the grow gap is 0.15 times the rest x scale, so easing only
    /// happens for rest scales above 3.
    /// </summary>
    private float scalingTreshold = 0.45f;

    /// <summary>
    /// Button that PerkDeckOrganizer moves focus to on a -1 click; it can be set from outside
    /// through SetUpperButton.
    /// </summary>
    [SerializeField]
    private ButtonScriptCS myUpper;

    /// <summary>
    /// Button that PerkDeckOrganizer moves focus to on a +1 click; it can be set from outside
    /// through SetLowerButton.
    /// </summary>
    [SerializeField]
    private ButtonScriptCS myLower;

    public ButtonScriptCS()
    {
    }

    /// <summary>
    /// Runs every time the object is enabled, after Awake, so the label is refreshed even when the
    /// button comes back while a menu is reopened.
    /// </summary>
    private void OnEnable()
    {
        Tekstit();
        SetOrigTextSize();
        switch (buttonType)
        {
            // The ConfirmPurchase collider is switched on only when UpgradeManager.CreditOK()
            // holds. Without it, raycast focus cannot land here and the label is blanked;
            // ClickAction checks credit again.
            case ButtonType.ConfirmPurchase:
            {
                if (myCol)
                {
                    if (!UpgradeManager.Instance.CreditOK())
                    {
                        myCol.enabled = false;
                        myText.text = string.Empty;
                    }
                    else
                    {
                        myCol.enabled = true;
                        myText.text = prefix + myTranslation + suffix;
                    }
                }
                return;
            }
            default:
            {
                return;
            }
        }
    }

    private void Awake()
    {
        // Sets up DOTween before Select may start a scale tween further down. The arguments turn
        // off recycling, turn on safe mode and log only errors.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
        if (GameManager.Instance != null)
            scaleText = false;
        // Every later background step tests ignoreBg, so useBg must be set in the Inspector before
        // Awake runs.
        ignoreBg = !useBg;
        if (GetComponent<BoxCollider>() != null)
        {
            myCol = GetComponent<BoxCollider>();
        }
        if (myText == null)
        {
            myText = GetComponent<TextMesh>();
        }
        // All three text colors are white, so a state change shows through text size and
        // background color rather than text color.
        fgColors = new Color[]
        {
            new Color(1f, 1f, 1f, 1f),
            new Color(1f, 1f, 1f, 1f),
            new Color(1f, 1f, 1f, 1f)
        };
        bgColors = new Color[]
        {
            new Color(0.3f,0.3f,0.3f,1.0f),
            Color.red,
            Color.yellow
        };
        // With no background in use, any assigned renderer is hidden once and then left alone by
        // every later step.
        if (ignoreBg)
        {
            if (myBg)
            {
                myBg.enabled = false;
            }
        }
        // With a background in use, it starts in the idle color, and transparentBg hides it until
        // Select enables it.
        if (!ignoreBg)
        {
            if (myBg)
            {
                myBg.material.color = bgColors[0];
                if (transparentBg)
                {
                    myBg.enabled = false;
                }
            }
        }
        if (myText != null)
        {
            // The first call records the size; the later call from OnEnable does nothing because
            // origTextSizeSet is then true.
            SetOrigTextSize();
            if (!tempDisable)
            {
                myText.color = fgColors[0];
            }
            else
            {
                myText.color = Color.black;
            }
        }
        cacheArrowLeft = MyUtils.asciiLeft();
        cacheArrowRight = MyUtils.asciiRight();
        // Without a TextMesh the button stays unselected and unregistered, even if active was set
        // in the Inspector.
        if (myText == null)
        {
            MyDebug.Log("button: " + gameObject.name + " not set up.");
            return;
        }
        // An active button is the starting focus. NaviManager registers it as the default, and
        // Update restores that default when both bumpers are held.
        if (active)
        {
            Select();
            if (NaviManager.Instance != null)
            {
                NaviManager.Instance.RegisterDefaultButton(this);
            }
        }
    }

    /// <summary>
    /// Records the character size only on the first call that finds scaleText true. The flag is set
    /// even when myText is null, so a text assigned later is never measured.
    /// </summary>
    private void SetOrigTextSize()
    {
        if (origTextSizeSet || !scaleText)
        {
            return;
        }
        origTextSizeSet = true;
        if (myText != null)
        {
            origTextSize = myText.characterSize;
        }
    }

    /// <summary>
    /// Runs once after Awake and OnEnable. It writes the translated label, captures the background
    /// scales, then does setup for each type.
    /// </summary>
    private void Start()
    {
        GameManager.Instance.WaitForAnimations(false);
        if (!myText)
        {
            MyDebug.Log("button: " + gameObject.name + " not set up.");
            return;
        }
        // The label is written here once. For types that Tekstit handles, it is replaced on the
        // next Update that passes the gates.
        myTranslation = LocalizationManager.Instance.getTranslation(languageKey);
        myText.text = prefix + myTranslation + suffix;
        if (!ignoreBg)
        {
            if (!myBg)
            {
                myBg = GetComponent<Renderer>();
            }
        }
        if (myAudio == null)
        {
            if (gameObject.GetComponent<AudioSource>() != null)
            {
                myAudio = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
            }
        }
        if (!ignoreBg)
        {
            if (myBg)
            {
                // For example, a rest scale of (2, 1, 1) gives a focused scale of (2.3, 1.15,
                // 1.15).
                alkuSkaalaus = myBg.transform.localScale;
                loppuSkaalaus = myBg.transform.localScale * skaalaus;
                if (bgColors.Length > 0)
                {
                    if (bgColors[0] == Color.black)
                    {
                        myBg.enabled = false;
                    }
                }
            }
        }
        // MuteSelect snaps the background to its focused size first, so the starting button does
        // not animate its growth.
        if (active)
        {
            MuteSelect();
        }
        switch (buttonType)
        {
            // Hides the purchase popup at start, falls back to the default level when the stored
            // CurrentLevel is still locked, and then tells NaviManager which level is current.
            case ButtonType.LevelStart:
            {
                ShowPopup(false);
                if (!GameManager.Instance.isMapUnlocked(PlayerPrefs.GetString("CurrentLevel")))
                {
                    MyDebug.Log("Map still locked: " + PlayerPrefs.GetString("CurrentLevel"));
                    GameManager.Instance.DefaultLevel();
                }
                if (NaviManager.Instance != null)
                {
                    NaviManager.Instance.LevelSelect(PlayerPrefs.GetString("CurrentLevel"));
                }
                break;
            }
            case ButtonType.LevelSelect:
            {
                // Falls back to the default level when either key is missing or the stored level
                // is a challenge map, so this label shows a regular map.
                if (!PlayerPrefs.HasKey("CurrentLevel") || !PlayerPrefs.HasKey("SelectedLevel") || NaviManager.Instance.isChallengeMap(PlayerPrefs.GetString("CurrentLevel")))
                {
                    if (GameManager.Instance != null)
                    {
                        GameManager.Instance.DefaultLevel();
                    }
                }
                string levelSelectMsg = string.Empty;
                // The label prefers the stored CurrentLevel and otherwise asks GameManager for its
                // current selection; the nickname is then title-cased and uppercased if requested.
                if (PlayerPrefs.HasKey("CurrentLevel") && PlayerPrefs.GetString("CurrentLevel") != null)
                {
                    levelSelectMsg = PlayerPrefs.GetString("CurrentLevel");
                }
                else
                {
                    if (GameManager.Instance != null)
                    {
                        levelSelectMsg = GameManager.Instance.getCurrentLevelSelection();
                    }
                }
                string niceName = ToTitleCase(GameManager.Instance.getMapNickname(levelSelectMsg));
                if (uppercase)
                {
                    niceName = niceName.ToUpper();
                }
                if (myText != null)
                {
                    myText.text = cacheArrowLeft + " MAP: " + niceName + " " + cacheArrowRight;
                }
                break;
            }
            // Browsing with 0 equips and labels the current car without stepping.
            case ButtonType.Vehicle:
            {
                BrowseVehicles(0);
                break;
            }
            // An unpurchased current weapon is replaced by index 0 before the label is built, so
            // the menu never opens showing an item the player does not own.
            case ButtonType.Weapon:
            {
                if (UpgradeManager.Instance.getCurrentWeaponPurchaseStatus() == false)
                {
                    Debug.Log("Error3: reset weapon");
                    UpgradeManager.Instance.EquipWeapon(0, 0);
                }
                BrowseWeapons(0);
                break;
            }
            // Same reset as for weapons, using mod index 0.
            case ButtonType.Mod:
            {
                if (UpgradeManager.Instance.getCurrentModPurchaseStatus() == false)
                {
                    Debug.Log("Error3: reset mod");
                    UpgradeManager.Instance.EquipMod(0);
                }
                BrowseMods(0);
                break;
            }
            case ButtonType.Compass:
            {
                myText.text = "COMPASS: " + GameManager.Instance.strCompassDir();
                break;
            }
            // This label holds only until the first Update that passes the gates, because Tekstit
            // then writes its own freeride strings.
            case ButtonType.TutorialDisable:
            {
                bool omega = GameManager.Instance.isOmegaMan();
                string freemodeMsg = (!omega) ? "FREERIDE: OFF" : "FREERIDE: ON";
                myText.text = freemodeMsg;
                break;
            }
            case ButtonType.UpgradeBrowse:
            {
                if (GetComponent<UpgradeButton>() != null)
                {
                    upgButton = GetComponent<UpgradeButton>();
                }
                break;
            }
            case ButtonType.UpgradePurchase:
            {
                if (GetComponent<UpgradeButton>() != null)
                {
                    upgButton = GetComponent<UpgradeButton>();
                }
                break;
            }
            // Popup buttons stay usable while UpgradeManager reports a popup phase; every other
            // button ignores input then.
            case ButtonType.CancelPurchase:
            {
                popupButton = true;
                break;
            }
            case ButtonType.ConfirmPurchase:
            {
                popupButton = true;
                break;
            }
            case ButtonType.IAP:
            {
                popupButton = true;
                break;
            }
            case ButtonType.Purchase:
            {
                ShowPopup(false);
                break;
            }
            // Photo mode otherwise disables buttons, so the exit button has to opt in or it could
            // never be clicked.
            case ButtonType.ExitPhotoMode:
            {
                Debug.Log("unpause photomode");
                availableInPhotoMode = true;
                break;
            }
        }
    }

    /// <summary>
    /// Switches off the collider and clears the "Button" tag, so raycasts from neighbours no longer
    /// land focus here. The text turns black to show it is disabled.
    /// </summary>
    public void DisableButton()
    {
        MyDebug.Log("disabling " + gameObject.name);
        if (myCol)
        {
            myCol.enabled = false;
        }
        gameObject.tag = "Untagged";
        colorReset = false;
        myText.color = Color.black;
    }

    /// <summary>
    /// Steps the equipped weapon by value with wraparound, then searches in the same direction for
    /// a purchased weapon, checking at most getWeaponCount() slots. With 4 weapons, current 3 and
    /// value +1, the step wraps to 0; if 0 is unowned and 1 is owned, weapon 1 is equipped. With
    /// value 0 only the current slot is checked. If nothing owned is found, the stepped index is
    /// equipped anyway.
    /// </summary>
    private void BrowseWeapons(int value)
    {
        int weaponIndex = UpgradeManager.Instance.getCurrentWeapon(playerID);
        if (value != 0)
        {
            weaponIndex += value;
            if (weaponIndex < 0)
            {
                weaponIndex = UpgradeManager.Instance.getWeaponCount() - 1;
            }
            else
            {
                if (weaponIndex > UpgradeManager.Instance.getWeaponCount() - 1)
                {
                    weaponIndex = 0;
                }
            }
        }
        // Set only when the search lands on a purchased slot, which decides whether searchIndex
        // replaces weaponIndex below.
        bool weaponOK = false;
        // searchIndex is the search cursor. weaponIndex is only replaced when the search finds an
        // owned item.
        int searchIndex = weaponIndex;
        if (value > 0)
        {
            for (int i = 0; i < UpgradeManager.Instance.getWeaponCount(); i++)
            {
                if (UpgradeManager.Instance.getWeaponPurchaseStatus(searchIndex))
                {
                    weaponOK = true;
                    break;
                }
                searchIndex++;
                // Inside the forward search only the upper wrap can trigger, because searchIndex
                // only grows.
                if (searchIndex < 0)
                {
                    searchIndex = UpgradeManager.Instance.getWeaponCount() - 1;
                }
                else
                {
                    if (searchIndex > UpgradeManager.Instance.getWeaponCount() - 1)
                    {
                        searchIndex = 0;
                    }
                }
            }
        }
        else
        {
            if (value < 0)
            {
                // The backward search mirrors the forward one, moving down and wrapping from below
                // 0 to the last index.
                for (int j = 0; j < UpgradeManager.Instance.getWeaponCount(); j++)
                {
                    if (UpgradeManager.Instance.getWeaponPurchaseStatus(searchIndex))
                    {
                        weaponOK = true;
                        break;
                    }
                    searchIndex--;
                    if (searchIndex < 0)
                    {
                        searchIndex = UpgradeManager.Instance.getWeaponCount() - 1;
                    }
                    else
                    {
                        if (searchIndex > UpgradeManager.Instance.getWeaponCount() - 1)
                        {
                            searchIndex = 0;
                        }
                    }
                }
            }
            else
            {
                if (UpgradeManager.Instance.getWeaponPurchaseStatus(searchIndex))
                {
                    weaponOK = true;
                }
            }
        }
        if (weaponOK)
        {
            weaponIndex = searchIndex;
        }
        // Equips for this player, then rebuilds the label from the final index, which may differ
        // from the stepped one.
        UpgradeManager.Instance.EquipWeapon(playerID, weaponIndex);
        string weaponName = ToTitleCase(UpgradeManager.Instance.getWeaponName(weaponIndex));
        // The label is one-based: playerID 1 shows "P2:".
        int playerNum = playerID + 1;
        if (uppercase)
        {
            weaponName = weaponName.ToUpper();
        }
        if (myText != null)
        {
            if (playerID < 1)
            {
                myText.text = cacheArrowLeft + " GUN: " + weaponName + " " + cacheArrowRight;
            }
            else
            {
                myText.text = cacheArrowLeft + " P" + playerNum + ": " + weaponName + " " + cacheArrowRight;
            }
        }
    }

    /// <summary>
    /// Same step-then-search scheme as BrowseWeapons, but over the single current mod:
    /// getCurrentMod and EquipMod take no player, while the label still uses playerID.
    /// </summary>
    private void BrowseMods(int value)
    {
        int modIndex = UpgradeManager.Instance.getCurrentMod();
        if (value != 0)
        {
            modIndex += value;
            if (modIndex < 0)
            {
                modIndex = UpgradeManager.Instance.getModCount() - 1;
            }
            else
            {
                if (modIndex > UpgradeManager.Instance.getModCount() - 1)
                {
                    modIndex = 0;
                }
            }
        }
        bool modOK = false;
        // Search cursor; modIndex only changes to it when a purchased mod is found.
        int searchIndex = modIndex;
        if (value > 0)
        {
            for (int i = 0; i < UpgradeManager.Instance.getModCount(); i++)
            {
                if (UpgradeManager.Instance.getModPurchaseStatus(searchIndex))
                {
                    modOK = true;
                    break;
                }
                searchIndex++;
                if (searchIndex < 0)
                {
                    searchIndex = UpgradeManager.Instance.getModCount() - 1;
                }
                else
                {
                    if (searchIndex > UpgradeManager.Instance.getModCount() - 1)
                    {
                        searchIndex = 0;
                    }
                }
            }
        }
        else
        {
            if (value < 0)
            {
                for (int j = 0; j < UpgradeManager.Instance.getModCount(); j++)
                {
                    if (UpgradeManager.Instance.getModPurchaseStatus(searchIndex))
                    {
                        modOK = true;
                        break;
                    }
                    searchIndex--;
                    if (searchIndex < 0)
                    {
                        searchIndex = UpgradeManager.Instance.getModCount() - 1;
                    }
                    else
                    {
                        if (searchIndex > UpgradeManager.Instance.getModCount() - 1)
                        {
                            searchIndex = 0;
                        }
                    }
                }
            }
            else
            {
                if (UpgradeManager.Instance.getModPurchaseStatus(searchIndex))
                {
                    modOK = true;
                }
            }
        }
        if (modOK)
        {
            modIndex = searchIndex;
        }
        UpgradeManager.Instance.EquipMod(modIndex);
        string modName = ToTitleCase(UpgradeManager.Instance.getModName(modIndex));
        int playerNum = playerID + 1;
        if (uppercase)
        {
            modName = modName.ToUpper();
        }
        if (myText != null)
        {
            if (playerID < 1)
            {
                myText.text = cacheArrowLeft + " MOD: " + modName + " " + cacheArrowRight;
            }
            else
            {
                myText.text = cacheArrowLeft + " P" + playerNum + ": " + modName + " " + cacheArrowRight;
            }
        }
    }

    /// <summary>
    /// Same step-then-search scheme for vehicles, with numCars as the search cursor. The step is
    /// applied even for value 0, which adds nothing. The label carries no player prefix.
    /// </summary>
    private void BrowseVehicles(int value)
    {
        int carIndex = UpgradeManager.Instance.getCurrentVehicleIndex();
        // With 3 cars and current 0, value -1 gives -1, which wraps to 2 below.
        carIndex += value;
        if (carIndex < 0)
        {
            carIndex = UpgradeManager.Instance.getCarCount() - 1;
        }
        else
        {
            if (carIndex > UpgradeManager.Instance.getCarCount() - 1)
            {
                carIndex = 0;
            }
        }
        bool carOK = false;
        int numCars = carIndex;
        if (value > 0)
        {
            for (int i = 0; i < UpgradeManager.Instance.getCarCount(); i++)
            {
                if (UpgradeManager.Instance.getVehiclePurchaseStatus(numCars))
                {
                    carOK = true;
                    break;
                }
                numCars++;
                if (numCars < 0)
                {
                    numCars = UpgradeManager.Instance.getCarCount() - 1;
                }
                else
                {
                    if (numCars > UpgradeManager.Instance.getCarCount() - 1)
                    {
                        numCars = 0;
                    }
                }
            }
        }
        else
        {
            if (value < 0)
            {
                for (int j = 0; j < UpgradeManager.Instance.getCarCount(); j++)
                {
                    if (UpgradeManager.Instance.getVehiclePurchaseStatus(numCars))
                    {
                        carOK = true;
                        break;
                    }
                    numCars--;
                    if (numCars < 0)
                    {
                        numCars = UpgradeManager.Instance.getCarCount() - 1;
                    }
                    else
                    {
                        if (numCars > UpgradeManager.Instance.getCarCount() - 1)
                        {
                            numCars = 0;
                        }
                    }
                }
            }
            else
            {
                if (UpgradeManager.Instance.getVehiclePurchaseStatus(numCars))
                {
                    carOK = true;
                }
            }
        }
        if (carOK)
        {
            carIndex = numCars;
        }
        // The vehicle at the final index becomes current even if no purchased car was found in the
        // search.
        UpgradeManager.Instance.CurrentVehicle(carIndex);
        string carName = ToTitleCase(UpgradeManager.Instance.getCarNickname(carIndex));
        if (uppercase)
        {
            carName = carName.ToUpper();
        }
        if (myText != null)
        {
            myText.text = cacheArrowLeft + " CAR: " + carName + " " + cacheArrowRight;
        }
    }

    /// <summary>
    /// Per-frame input handling. It needs GameManager, GamepadManager and UpgradeManager all
    /// present. Each gate below returns early, so a blocked button neither refreshes its label nor
    /// animates nor reacts.
    /// </summary>
    private void Update()
    {
        if (GameManager.Instance)
        {
            if (GamepadManager.Instance)
            {
                if (UpgradeManager.Instance)
                {
                    // Holding both bumpers sends focus back to the button NaviManager registered
                    // as default.
                    if (GamepadManager.Instance.LeftBumper() && GamepadManager.Instance.RightBumper())
                    {
                        NaviManager.Instance.SelectDefaultButton();
                    }
                    Aktiivisuus();
                    if (!unavailable)
                    {
                        if (UpgradeManager.Instance.PopupPhase() && !popupButton)
                            return;
                        if (!availableInPhotoMode && GameManager.Instance.isPhotoMode())
                            return;
                        if (disableIfNotPurchased && !UpgradeManager.Instance.isCurrentItemPurchased())
                            return;
                        if (disableIfNotPaused && !GameManager.Instance.isPaused)
                        {
                            return;
                        }
                        if (GameManager.Instance != null && GameManager.Instance.unpausing)
                        {
                            return;
                        }
                        // Runs every frame that passes the gates, so settings changed elsewhere
                        // show up on the label at once.
                        Tekstit();
                        if (clicking)
                        {
                            Delay();
                        }
                        // An unfocused background shrinks toward alkuSkaalaus. Each frame covers
                        // Time.deltaTime*8 of the remaining gap, about 0.13 at 60 frames per
                        // second, and it snaps once the gap is at or below scalingTreshold.
                        if (!active)
                        {
                            if (!ignoreBg && myBg)
                            {
                                if (myBg.transform.localScale.x - alkuSkaalaus.x > scalingTreshold)
                                {
                                    myBg.transform.localScale = Vector3.Lerp(myBg.transform.localScale, alkuSkaalaus, Time.deltaTime * 8f);
                                }
                                else
                                {
                                    myBg.transform.localScale = alkuSkaalaus;
                                }
                            }
                        }
                        else
                        {
                            if (!ignoreBg && myBg)
                            {
                                // A focused background grows toward loppuSkaalaus at
                                // Time.deltaTime*10 of the remaining gap per frame, snapping in
                                // the same way.
                                if (loppuSkaalaus.x - myBg.transform.localScale.x > scalingTreshold)
                                {
                                    myBg.transform.localScale = Vector3.Lerp(myBg.transform.localScale, loppuSkaalaus, Time.deltaTime * 10f);
                                }
                                else
                                {
                                    myBg.transform.localScale = loppuSkaalaus;
                                }
                            }
                            // Fills horiz and verti for this frame before the movement checks
                            // below read them.
                            if (playerID < 1)
                            {
                                Ctrl();
                            }
                            else
                            {
                                Ctrl(playerID);
                            }
                            // Left/right on a horizontal list become Click(-1) or Click(1), which
                            // step the list value; bumpers do the same.
                            if (horizontalList)
                            {
                                if (GamepadManager.Instance != null)
                                {
                                    verticalOnly = true;
                                    if (playerID < 1)
                                    {
                                        if (GamepadManager.Instance.MenuRight() || GamepadManager.Instance.RightBumper())
                                        {
                                            Click(1);
                                        }
                                        else if (GamepadManager.Instance.MenuLeft() || GamepadManager.Instance.LeftBumper())
                                        {
                                            Click(-1);
                                        }
                                    }
                                    else
                                    {
                                        if (GamepadManager.Instance.MenuRight(playerID) || GamepadManager.Instance.RightBumper(playerID))
                                        {
                                            Click(1);
                                        }
                                        else if (GamepadManager.Instance.MenuLeft(playerID) || GamepadManager.Instance.LeftBumper(playerID))
                                        {
                                            Click(-1);
                                        }
                                    }
                                }
                            }
                            // No direction this frame: the press-once latch is released and a
                            // confirm may click. The return means a confirm and a focus move never
                            // happen on the same frame.
                            if (Mathf.Abs((float)horiz) < moveTreshold && Mathf.Abs((float)verti) < moveTreshold)
                            {
                                moving = false;
                                if (!keyConfirmDisabled)
                                {
                                    if (playerID < 1)
                                    {
                                        if (Input.GetButtonDown("Submit") || (GamepadManager.Instance != null && GamepadManager.Instance.Action1()))
                                        {
                                            Click();
                                        }
                                    }
                                    else
                                    {
                                        if (GamepadManager.Instance != null && GamepadManager.Instance.Action1(playerID))
                                        {
                                            Click();
                                        }
                                    }
                                }
                                return;
                            }
                            // A move only starts while the latch is open. If the ray hits nothing,
                            // moving stays false and the raycast repeats each frame the direction
                            // is held.
                            if (!moving)
                            {
                                if (horizontalOnly)
                                {
                                    verti = 0;
                                }
                                if (verticalOnly)
                                {
                                    horiz = 0;
                                }
                                if (horiz != 0 || verti != 0)
                                {
                                    MoveFocus(new Vector3((float)horiz, (float)verti, 0f));
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the main player's directions. Horizontal input is skipped on horizontal lists and
    /// vertical-only buttons, which leaves horiz unchanged. verti is cleared each call, and the
    /// scroll wheel takes precedence over the gamepad, with upward scroll giving +1.
    /// </summary>
    private void Ctrl()
    {
        if (!movementDisabled)
        {
            if (GamepadManager.Instance != null)
            {
                if (!horizontalList)
                {
                    if (!verticalOnly)
                    {
                        if (GamepadManager.Instance.MenuLeft())
                        {
                            horiz = -1;
                        }
                        else
                        {
                            if (GamepadManager.Instance.MenuRight())
                            {
                                horiz = 1;
                            }
                            else
                            {
                                horiz = 0;
                            }
                        }
                    }
                }
                verti = 0;
                if (Input.GetAxis("Mouse ScrollWheel") > 0f)
                {
                    verti = 1;
                }
                else if (Input.GetAxis("Mouse ScrollWheel") < 0f)
                {
                    verti = -1;
                }
                else if (GamepadManager.Instance.MenuUp())
                {
                    verti = 1;
                }
                else if (GamepadManager.Instance.MenuDown())
                {
                    verti = -1;
                }
            }
        }
    }

    private void Ctrl(int playerIndex)
    {
    }

    /// <summary>
    /// Blanks the label of a player slot with no device. For example, playerID 2 needs 3 devices,
    /// so with 2 devices (not 1, and fewer than 3) the text is cleared. With exactly one device the
    /// label is kept.
    /// </summary>
    private void Aktiivisuus()
    {
        if (playerID > 0 && GamepadManager.Instance != null && GamepadManager.Instance.getDeviceCount() != 1 && GamepadManager.Instance.getDeviceCount() < playerID + 1)
        {
            myText.text = string.Empty;
        }
    }

    /// <summary>
    /// Called each frame while clicking. It ends the pressed state once realtime passes
    /// clickEndTime, independent of Time.timeScale.
    /// </summary>
    private void Delay()
    {
        if (Time.realtimeSinceStartup < clickEndTime)
        {
            return;
        }
        UnClick();
    }

    /// <summary>
    /// Moves focus like MoveFocus, except that it will not land on a button whose TextDeckSlotData
    /// reports it as locked.
    /// </summary>
    private void Investigate(Vector3 suunta)
    {
        if (!active)
        {
            return;
        }
        if (suunta == Vector3.zero)
        {
            return;
        }
        // The direction is taken in this button's local space, so a rotated menu still moves along
        // its own axes. The ray starts at the button's centre with no length limit.
        Vector3 ehkori = transform.TransformDirection(suunta);
        Debug.DrawRay(transform.position, ehkori * 5f, Color.green);
        RaycastHit hitinfo;
        if (Physics.Raycast(transform.position, ehkori, out hitinfo))
        {
            // Only the first collider hit counts. A non-button object in between blocks the move
            // even if a button lies behind it.
            if (hitinfo.collider.tag == "Button")
            {
                if (hitinfo.collider.gameObject != gameObject)
                {
                    TextDeckSlotData data = hitinfo.collider.gameObject.GetComponent<TextDeckSlotData>();
                    if (data != null)
                    {
                        if (data.isLocked())
                        {
                            return;
                        }
                    }
                    if (hitinfo.collider.gameObject.GetComponent<ButtonScriptCS>() != null)
                    {
                        moving = true;
                        UnSelect();
                        if (SoundManager.Instance != null)
                        {
                            SoundManager.Instance.MenuSelection();
                        }
                        hitinfo.collider.gameObject.GetComponent<ButtonScriptCS>().Select();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Passes focus to the nearest "Button" collider along suunta: this button is unselected, a
    /// selection sound plays, and the target is selected, which sets its moving latch.
    /// </summary>
    private void MoveFocus(Vector3 suunta)
    {
        if (!active)
        {
            return;
        }
        Vector3 ehkori = transform.TransformDirection(suunta);
        Debug.DrawRay(transform.position, ehkori * 5f, Color.green);
        RaycastHit hitinfo;
        if (Physics.Raycast(transform.position, ehkori, out hitinfo))
        {
            if (hitinfo.collider.tag == "Button")
            {
                if (hitinfo.collider.gameObject != gameObject)
                {
                    if (hitinfo.collider.gameObject.GetComponent<ButtonScriptCS>() != null)
                    {
                        moving = true;
                        UnSelect();
                        if (SoundManager.Instance != null)
                        {
                            SoundManager.Instance.MenuSelection();
                        }
                        hitinfo.collider.gameObject.GetComponent<ButtonScriptCS>().Select();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gives this button focus with the same colors, text size, background and callbacks as Select.
    /// It skips the scale pulse, the camera effect and NaviManager.UnSelectAll, so the caller must
    /// unselect the previous button, as PerkDeckOrganizer does.
    /// </summary>
    public void ManualMove()
    {
        MyDebug.Log("manually selecting now " + gameObject.name);
        active = false;
        selectionTime = Time.realtimeSinceStartup;
        moving = true;
        active = true;
        if (myText != null)
        {
            if (fgColors.Length > 2)
            {
                if (!tempDisable)
                {
                    myText.color = fgColors[1];
                }
                if (origTextSizeSet)
                {
                    myText.characterSize = origTextSize * highlightTextPercent;
                }
            }
        }
        if (!ignoreBg && myBg && bgColors.Length > 1)
        {
            myBg.enabled = true;
            myBg.material.color = bgColors[1];
        }
        // Perk deck slots refresh their description whenever they gain focus.
        if (buttonType == ButtonType.PerkDeckOrganizer)
        {
            if (gameObject.GetComponent<TextDeckSlotData>() != null)
            {
                gameObject.GetComponent<TextDeckSlotData>().UpdateDescription();
            }
        }
        if (setListHeight)
        {
            if (NaviManager.Instance != null)
            {
                NaviManager.Instance.setMenuCameraY(transform.position.y);
            }
        }
    }
    
    /// <summary>
    /// Skipped while GameManager reports pause. Otherwise it sends "Snadi" to the object named
    /// Camera_FX. SendMessage without options logs an error when no component there has a method of
    /// that name.
    /// </summary>
    private void KameraEffu()
    {
        if (GameManager.Instance != null)
        {
            if (GameManager.Instance.getPauseStatus())
            {
                return;
            }
        }
        if (GameObject.Find("Camera_FX") != null)
        {
            GameObject cfx = GameObject.Find("Camera_FX");
            cfx.SendMessage("Snadi");
        }
    }

    public void Select()
    {
        // Scale is the visual pulse. The selection state is set separately below. A pulse still
        // running is completed first, so the new one starts from and returns to the button's size.
        transform.DOKill(true);
        // Two yoyo loops of 0.08 seconds take the scale up to skaalaus and back in 0.16 seconds.
        // SetUpdate(true) runs the tween on unscaled time, so it still plays while the game is
        // paused.
        transform.DOScale(skaalaus, 0.08f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo).SetUpdate(true);
        selectionTime = Time.realtimeSinceStartup;
        active = false;
        // The main player's selection clears every other button's selection through NaviManager
        // before this one takes focus; other players' buttons do not clear each other.
        if (playerID < 1)
        {
            KameraEffu();
            if (NaviManager.Instance)
            {
                NaviManager.Instance.UnSelectAll();
            }
        }
        // The latch is set so that the held direction that brought focus here does not move it on
        // again until released.
        moving = true;
        active = true;
        if (myText != null)
        {
            if (fgColors.Length > 2)
            {
                if (!tempDisable)
                {
                    myText.color = fgColors[1];
                }
                if (origTextSizeSet)
                {
                    myText.characterSize = origTextSize * highlightTextPercent;
                }
            }
        }
        if (!ignoreBg && myBg && bgColors.Length > 1)
        {
            myBg.enabled = true;
            myBg.material.color = bgColors[1];
        }
        if (buttonType == ButtonType.PerkDeckOrganizer)
        {
            if (gameObject.GetComponent<TextDeckSlotData>() != null)
            {
                gameObject.GetComponent<TextDeckSlotData>().UpdateDescription();
            }
        }
        if (setListHeight)
        {
            if (NaviManager.Instance != null)
            {
                NaviManager.Instance.setMenuCameraY(transform.position.y);
            }
        }
    }

    /// <summary>
    /// Sets mute and puts the background at its focused size at once, then selects as usual.
    /// </summary>
    public void MuteSelect()
    {
        mute = true;
        if (!ignoreBg && myBg)
        {
            myBg.transform.localScale = loppuSkaalaus;
        }
        Select();
    }

    public void PreSelect()
    {
        Select();
    }

    /// <summary>
    /// Drops focus and restores the idle text color and size. The background is hidden whatever
    /// transparentBg says.
    /// </summary>
    public void UnSelect()
    {
        active = false;
        moving = false;
        if (myText != null)
        {
            if (fgColors.Length > 2)
            {
                if (!tempDisable)
                {
                    myText.color = fgColors[0];
                }
            }
            if (origTextSizeSet)
            {
                myText.characterSize = origTextSize;
            }
        }
        if (!ignoreBg && myBg)
        {
            if (bgColors != null)
            {
                if (bgColors.Length > 0)
                {
                    myBg.material.color = bgColors[0];
                    myBg.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// The main click path, used by Update and Click(). In order, it rejects calls within 0.05
    /// seconds of selection, non-popup buttons during a popup, time-delay locks, photo mode, pause,
    /// purchase and unpause states, and a click already in progress. Then it plays a sound,
    /// selects, shows the pressed colors, starts the clickDelay lock and runs ClickAction.
    /// </summary>
    public void Click(int suunta)
    {
        if (!(Time.realtimeSinceStartup < selectionTime + 0.05f))
        {
            if (UpgradeManager.Instance.PopupPhase())
            {
                if (!popupButton)
                    return;
            }
            if (!GameManager.Instance.isTimeDelayLocked())
            {
                if (!availableInPhotoMode && GameManager.Instance.isPhotoMode())
                    return;
                // Reduces the direction to its sign, so 3 becomes 1 and -7 becomes -1, while 0
                // stays 0 for plain confirms.
                if (suunta < 0)
                {
                    suunta = -1;
                }
                else
                {
                    if (suunta > 0)
                    {
                        suunta = 1;
                    }
                }
                if (disableIfNotPaused && !GameManager.Instance.isPaused)
                {
                    return;
                }
                if (disableIfNotPurchased && !UpgradeManager.Instance.isCurrentItemPurchased())
                {
                    return;
                }
                if (GameManager.Instance != null && GameManager.Instance.unpausing)
                {
                    return;
                }
                if (clicking)
                {
                    return;
                }
                clicking = true;
                if (SoundManager.Instance != null)
                {
                    if (!silent)
                    {
                        SoundManager.Instance.MenuActivate();
                    }
                }
                // Select is run again so that the click also pulses the scale. The pressed colors
                // that follow overwrite the selected ones Select set.
                Select();
                if (!ignoreBg && myBg && bgColors.Length > 2)
                {
                    myBg.material.color = bgColors[2];
                }
                if (myText != null)
                {
                    if (fgColors.Length > 2)
                    {
                        if (!tempDisable)
                        {
                            myText.color = fgColors[2];
                        }
                    }
                }
                clickEndTime = Time.realtimeSinceStartup + clickDelay;
                // Lets other components on this object react through a Press method; no error is
                // raised when none has one.
                SendMessage("Press", SendMessageOptions.DontRequireReceiver);
                ClickAction(suunta);
                return;
            }
        }
    }

    /// <summary>
    /// Click without the 0.05 second selection window, the time-delay lock and the photo mode gate.
    /// It also skips Select and the pressed colors, so the button's look does not change, but it
    /// still takes the clicking lock and runs ClickAction.
    /// </summary>
    public void OverrideClick(int suunta)
    {
        MyDebug.Log("Using OverrideClick " + gameObject.name + " " + suunta);
        if (UpgradeManager.Instance.PopupPhase())
        {
            if (!popupButton)
                return;
        }
        suunta = Mathf.Clamp(suunta, -1, 1);
        if (disableIfNotPaused && !GameManager.Instance.isPaused)
        {
            return;
        }
        if (disableIfNotPurchased && !UpgradeManager.Instance.isCurrentItemPurchased())
        {
            return;
        }
        if (GameManager.Instance.unpausing)
        {
            return;
        }
        if (clicking)
        {
            return;
        }
        clicking = true;
        if (SoundManager.Instance != null)
        {
            if (!silent)
            {
                SoundManager.Instance.MenuActivate();
            }
        }
        clickEndTime = Time.realtimeSinceStartup + clickDelay;
        SendMessage("Press", SendMessageOptions.DontRequireReceiver);
        ClickAction(suunta);
    }

    /// <summary>
    /// Public, so callers can run an action directly and skip every gate in Click. If a case
    /// throws, clickingAction stays true and every later action on this button is ignored.
    /// </summary>
    public void ClickAction(int suunta)
    {
        if (clickingAction)
        {
            return;
        }
        clickingAction = true;
        suunta = Mathf.Clamp(suunta, -1, 1);
        // Resets the mouse cursor first, since many actions change scenes or menus under a hovered
        // button.
        ZeroCursor();
        switch (buttonType)
        {
            case ButtonType.Null:
            {
                NaviManager.Instance.Null();
                break;
            }
            case ButtonType.Retry:
            {
                NaviManager.Instance.Retry();
                break;
            }
            case ButtonType.Quit:
            {
                NaviManager.Instance.Quit();
                break;
            }
            case ButtonType.SFXVolume:
            {
                SoundManager.Instance.SFXVolume(suunta);
                break;
            }
            case ButtonType.MusicVolume:
            {
                SoundManager.Instance.MusicVolume(suunta);
                break;
            }
            case ButtonType.AmbientVolume:
            {
                SoundManager.Instance.AmbientVolume(suunta);
                break;
            }
            case ButtonType.TurboBoost:
            {
                GameManager.Instance.TurboBoost(true);
                break;
            }
            case ButtonType.Pause:
            {
                NaviManager.Instance.Pause();
                break;
            }
            case ButtonType.Save:
            {
                NaviManager.Instance.Save();
                break;
            }
            case ButtonType.Load:
            {
                NaviManager.Instance.Load();
                break;
            }
            case ButtonType.Restart:
            {
                NaviManager.Instance.Restart();
                break;
            }
            case ButtonType.GameCenter:
            {
                GameManager.Instance.ShowLeaderboards();
                break;
            }
            case ButtonType.SignIn:
            {
                if (GPManager.Instance != null)
                {
                    GPManager.Instance.SignIn();
                }
                break;
            }
            case ButtonType.SignOut:
            {
                if (GPManager.Instance != null)
                {
                    GPManager.Instance.SignOut();
                }
                break;
            }
            // From the testdrive or arena scenes, "stageSelect" is rewritten to
            // "stageSelectSurvival" for this button's later clicks as well. The current scene is
            // saved so GoBack can return to it.
            case ButtonType.GoTo:
            {
                if (goDestination == "stageSelect")
                {
                    if (MySceneLoader.loadedLevelName() == "testdrive" || MySceneLoader.loadedLevelName() == "arena")
                    {
                        goDestination = "stageSelectSurvival";
                    }
                }
                PlayerPrefs.SetString("PreviousLevel", MySceneLoader.loadedLevelName());
                NaviManager.Instance.GoTo(goDestination);
                break;
            }
            case ButtonType.Language:
            {
                // Deleting LanguageChosen makes the language choice appear unmade before going to
                // goDestination.
                PlayerPrefs.DeleteKey("LanguageChosen");
                PlayerPrefs.SetString("PreviousLevel", MySceneLoader.loadedLevelName());
                NaviManager.Instance.GoTo(goDestination);
                break;
            }
            case ButtonType.RemapKeys:
            {
                PlayerPrefs.SetString("PreviousLevel", MySceneLoader.loadedLevelName());
                // The remap screen reads bindingsKanava: 0 here for keys, 1 in the gamepad case
                // below.
                PlayerPrefs.SetInt("bindingsKanava", 0);
                NaviManager.Instance.GoTo(goDestination);
                break;
            }
            case ButtonType.RemapGamepad:
            {
                PlayerPrefs.SetString("PreviousLevel", MySceneLoader.loadedLevelName());
                PlayerPrefs.SetInt("bindingsKanava", 1);
                NaviManager.Instance.GoTo(goDestination);
                break;
            }
            case ButtonType.ResetBindings:
            {
                GamepadManager.Instance.ResetBindings();
                NaviManager.Instance.GoTo("settings");
                break;
            }
            // Returns to the stored PreviousLevel, for example "settings", but falls back to
            // "title" when the key is missing, its value has at most one character, or it is
            // "shop".
            case ButtonType.GoBack:
            {
                string returnTo = "title";
                if (PlayerPrefs.HasKey("PreviousLevel"))
                {
                    if (PlayerPrefs.GetString("PreviousLevel").Length > 1)
                    {
                        if (PlayerPrefs.GetString("PreviousLevel") != "shop")
                        {
                            returnTo = PlayerPrefs.GetString("PreviousLevel");
                        }
                    }
                }
                NaviManager.Instance.GoTo(returnTo);
                break;
            }
            case ButtonType.ExitToSystem:
            {
                NaviManager.Instance.ExitToSystem();
                break;
            }
            case ButtonType.Reset:
            {
                NaviManager.Instance.Reset();
                break;
            }
            case ButtonType.ResetStats:
            {
                UpgradeManager.Instance.ResetStats();
                break;
            }
            // NaviManager steps the stored map by suunta, then the label is rebuilt from the
            // CurrentLevel it saved.
            case ButtonType.LevelSelect:
            {
                NaviManager.Instance.LevelSelect(suunta);
                string mapName = ToTitleCase(GameManager.Instance.getMapNickname(PlayerPrefs.GetString("CurrentLevel")));
                if (uppercase)
                {
                    mapName = mapName.ToUpper();
                }
                if (myText != null)
                {
                    myText.text = cacheArrowLeft + " MAP: " + mapName + " " + cacheArrowRight;
                }
                break;
            }
            case ButtonType.ChallengeSelect:
            {
                // Challenge browsing reuses the "MAP:" label format with CurrentChallenge as its
                // source.
                NaviManager.Instance.ChallengeSelect(suunta);
                string challengeName = ToTitleCase(GameManager.Instance.getMapNickname(PlayerPrefs.GetString("CurrentChallenge")));
                if (uppercase)
                {
                    challengeName = challengeName.ToUpper();
                }
                if (myText != null)
                {
                    myText.text = cacheArrowLeft + " MAP: " + challengeName + " " + cacheArrowRight;
                }
                break;
            }
            case ButtonType.Vehicle:
            {
                BrowseVehicles(suunta);
                break;
            }
            case ButtonType.Weapon:
            {
                BrowseWeapons(suunta);
                break;
            }
            case ButtonType.Mod:
            {
                BrowseMods(suunta);
                break;
            }
            case ButtonType.LevelLoader:
            {
                // Restores normal time before loading, since menus may have left Time.timeScale
                // changed.
                Time.timeScale = GameManager.Instance.getRegularTimeScale();
                NaviManager.Instance.LevelSelect(goDestination);
                MySceneLoader.LoadLevel("loading");
                break;
            }
            case ButtonType.LevelStart:
            {
                MyDebug.Log("Attempt to start: " + PlayerPrefs.GetString("CurrentLevel") + ", is blocked: " + !GameManager.Instance.isMapUnlocked(PlayerPrefs.GetString("CurrentLevel")));
                // An unpurchased level opens the purchase popup instead of starting.
                if (!UpgradeManager.Instance.isCurrentItemPurchased())
                {
                    ShowPopup(true);
                }
                else
                {
                    GameManager.Instance.SelectionDone(true);
                    MyDebug.Log("Level start onwards..");
                    GameManager.Instance.Abort();
                    // Time.timeScale must be restored before the coroutine, because WaitForSeconds
                    // counts scaled time and would not finish at a time scale of zero.
                    Time.timeScale = GameManager.Instance.getRegularTimeScale();
                    SoundManager.Instance.MenuStart();
                    GameManager.Instance.WaitForAnimations(true);
                    StartCoroutine("StartLevelDelayed");
                }
                break;
            }
            case ButtonType.VideoFX:
            {
                NaviManager.Instance.VideoFX(suunta);
                break;
            }
            case ButtonType.DepthBlur:
            {
                NaviManager.Instance.TiltShift(suunta);
                break;
            }
            case ButtonType.MotionBlur:
            {
                NaviManager.Instance.MotionBlur(suunta);
                break;
            }
            case ButtonType.Bloom:
            {
                NaviManager.Instance.Bloom(suunta);
                break;
            }
            case ButtonType.CRTBlur:
            {
                NaviManager.Instance.CRTBlur(suunta);
                break;
            }
            case ButtonType.AmbientOcclusion:
            {
                NaviManager.Instance.AmbientOcclusion(suunta);
                break;
            }
            case ButtonType.ChromaticAberration:
            {
                NaviManager.Instance.ChromaticAberration(suunta);
                break;
            }
            case ButtonType.Noise:
            {
                NaviManager.Instance.Noise(suunta);
                break;
            }
            case ButtonType.Vignette:
            {
                NaviManager.Instance.Vignette(suunta);
                break;
            }
            case ButtonType.Weather:
            {
                NaviManager.Instance.Weather(suunta);
                break;
            }
            case ButtonType.CarLights:
            {
                NaviManager.Instance.CarLights(suunta);
                break;
            }
            case ButtonType.Shadows:
            {
                NaviManager.Instance.Shadows(suunta);
                break;
            }
            case ButtonType.Quality:
            {
                NaviManager.Instance.Quality(suunta);
                break;
            }
            case ButtonType.Resolution:
            {
                NaviManager.Instance.Resolution(suunta);
                break;
            }
            case ButtonType.Fullscreen:
            {
                NaviManager.Instance.Fullscreen(suunta);
                break;
            }
            case ButtonType.Antialiasing:
            {
                NaviManager.Instance.Antialiasing(suunta);
                break;
            }
            case ButtonType.FPS:
            {
                NaviManager.Instance.FPS(suunta);
                break;
            }
            case ButtonType.CameraDist:
            {
                NaviManager.Instance.CameraDist(suunta);
                break;
            }
            case ButtonType.CameraAngle:
            {
                NaviManager.Instance.CameraAngle(suunta);
                break;
            }
            case ButtonType.Compass:
            {
                GameManager.Instance.Compass(suunta);
                break;
            }
            case ButtonType.PhotoMode:
            {
                if (PlayerPrefs.HasKey("PhotoModePause"))
                {
                    PlayerPrefs.DeleteKey("PhotoModePause");
                }
                GameManager.Instance.EnterPhotoMode();
                break;
            }
            case ButtonType.ExitPhotoMode:
            {
                GameManager.Instance.ExitPhotoMode();
                break;
            }
            case ButtonType.TutorialDisable:
            {
                GameManager.Instance.ToggleOmegaMan();
                break;
            }
            case ButtonType.UpgradeBrowse:
            {
                if (!movementDisabled)
                {
                    if (upgButton != null)
                    {
                        upgButton.Browse(suunta);
                    }
                }
                break;
            }
            case ButtonType.CancelPurchase:
            {
                PopupConfirm(false);
                break;
            }
            // Credit is checked again here because a ConfirmPurchase button can still be clicked
            // directly while credit is short.
            case ButtonType.ConfirmPurchase:
            {
                if (UpgradeManager.Instance.CreditOK())
                {
                    PopupConfirm(true);
                }
                break;
            }
            case ButtonType.Purchase:
            {
                // Mirrors LevelStart: unpurchased opens the popup, otherwise the current scene is
                // saved for GoBack and GoToDelayed navigates after 0.75 seconds.
                if (!UpgradeManager.Instance.isCurrentItemPurchased())
                {
                    ShowPopup(true);
                }
                else
                {
                    GameManager.Instance.SelectionDone(true);
                    PlayerPrefs.SetString("PreviousLevel", MySceneLoader.loadedLevelName());
                    SoundManager.Instance.MenuStart();
                    Time.timeScale = GameManager.Instance.getRegularTimeScale();
                    GameManager.Instance.WaitForAnimations(true);
                    StartCoroutine("GoToDelayed");
                }
                break;
            }
            case ButtonType.UpgradePurchase:
            {
                if (upgButton != null)
                {
                    upgButton.Upgrade(suunta);
                }
                break;
            }
            case ButtonType.Difficulty:
            {
                GameManager.Instance.setDifficulty();
                break;
            }
            case ButtonType.IAP:
            {
                // After the purchase request, the popup is closed through its Cancel path.
                GameManager.Instance.PurchaseNonConsumable();
                PopupConfirm(false);
                break;
            }
            case ButtonType.PerkDeckOrganizer:
            {
                // Deck slots pass the click direction to TextDeckSlotData, then -1 moves focus to
                // myUpper and +1 to myLower. clickEndTime is zeroed so the pressed state ends at
                // once, and the source unselects itself because ManualMove does not.
                if (gameObject.GetComponent<TextDeckSlotData>() != null)
                {
                    gameObject.GetComponent<TextDeckSlotData>().Click(suunta);
                    if (suunta < 0)
                    {
                        if (myUpper != null)
                        {
                            clickEndTime = 0f;
                            UnClick();
                            UnSelect();
                            MyDebug.Log("moving from " + gameObject.name + " to " + myUpper.gameObject.name);
                            myUpper.ManualMove();
                        }
                    }
                    else
                    {
                        if (suunta > 0)
                        {
                            if (myLower != null)
                            {
                                clickEndTime = 0f;
                                UnClick();
                                UnSelect();
                                MyDebug.Log("moving from " + gameObject.name + " to " + myLower.gameObject.name);
                                myLower.ManualMove();
                            }
                        }
                    }
                }
                suunta = 0;
                break;
            }
        }
        // Cleared only on normal completion, so the next click can run an action again.
        clickingAction = false;
    }

    /// <summary>
    /// Waits 0.75 seconds of scaled time, giving the start sound and animations time to play,
    /// before loading the "loading" scene.
    /// </summary>
    private IEnumerator StartLevelDelayed()
    {
        MyDebug.Log("waiting a sec..");
        yield return new WaitForSeconds(0.75f);
        MySceneLoader.LoadLevel("loading");
        yield break;
    }

    /// <summary>
    /// Same 0.75 second wait, then navigates to goDestination.
    /// </summary>
    private IEnumerator GoToDelayed()
    {
        MyDebug.Log("waiting a sec..");
        yield return new WaitForSeconds(0.75f);
        NaviManager.Instance.GoTo(goDestination);
        yield break;
    }

    /// <summary>
    /// Confirms or cancels the popup through its Popup component; without a popupGO it only logs.
    /// </summary>
    private void PopupConfirm(bool status)
    {
        MyDebug.Log("PopupConfirm" + status);
        if (popupGO)
        {
            if (status)
            {
                popupGO.GetComponent<Popup>().Confirm();
            }
            else
            {
                popupGO.GetComponent<Popup>().Cancel();
            }
        }
        else
        {
            MyDebug.Log("POPUP WINDOW MISSING");
        }
    }

    /// <summary>
    /// Showing the popup plays a question sound and prepares a car purchase for getCVIndex() before
    /// activating the window and telling it which button sent it. Hiding only deactivates the
    /// window.
    /// </summary>
    private void ShowPopup(bool status)
    {
        if (status)
        {
            SoundManager.Instance.MenuQuestion();
            UpgradeManager.Instance.PrepareCarPurchase(UpgradeManager.Instance.getCVIndex());
        }
        if (popupGO)
        {
            popupGO.SetActive(status);
            if (status)
            {
                popupGO.GetComponent<Popup>().Sender(gameObject);
            }
        }
        else
        {
            MyDebug.Log("POPUP_WINDOW MISSING");
        }
    }

    /// <summary>
    /// Sets the target for PerkDeckOrganizer's -1 move.
    /// </summary>
    public void SetUpperButton(ButtonScriptCS upper)
    {
        myUpper = upper;
    }

    /// <summary>
    /// Sets the target for PerkDeckOrganizer's +1 move.
    /// </summary>
    public void SetLowerButton(ButtonScriptCS lower)
    {
        myLower = lower;
    }

    /// <summary>
    /// Uppercases only the first character and leaves the rest as it is, so "abc def" becomes "Abc
    /// def". Null or empty input returns an empty string.
    /// </summary>
    private string ToTitleCase(string stringToConvert)
    {
        if (stringToConvert == null || stringToConvert.Length < 1)
        {
            return string.Empty;
        }
        string firstLetter = new string(stringToConvert[0], 1);
        return (stringToConvert.Length > 0) ? (firstLetter.ToUpper() + stringToConvert.Substring(1)) : stringToConvert;
    }

    /// <summary>
    /// Confirm entry from Submit or Action1. During a popup phase, non-popup buttons only log;
    /// otherwise it clicks with direction 1.
    /// </summary>
    private void Click()
    {
        if (UpgradeManager.Instance.PopupPhase())
        {
            if (!popupButton)
            {
                MyDebug.Log("Popup still active, cancelling clicks");
            }
            else
            {
                Click(1);
                return;
            }
            return;
        }

        Click(1);
    }

    /// <summary>
    /// Ends the pressed state but returns to the selected colors rather than the idle ones, since
    /// the button still has focus. Without a background nothing visible changes.
    /// </summary>
    private void UnClick()
    {
        if (!clicking)
        {
            return;
        }
        clicking = false;
        if (!ignoreBg)
        {
            if (myBg)
            {
                if (!this.tempDisable)
                {
                    myBg.material.color = bgColors[1];
                    this.myText.color = fgColors[1];
                }
            }
        }
    }

    /// <summary>
    /// Reads the first six characters as hex pairs for red, green and blue, with alpha fixed at
    /// 255. Shorter input throws ArgumentOutOfRangeException, and non-hex digits throw
    /// FormatException.
    /// </summary>
    private Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        return new Color32(r, g, b, 255);
    }

    /// <summary>
    /// Rewrites the label of settings buttons from their current value, on each enable and on each
    /// Update that passes the gates. Types without a case keep whatever label they have.
    /// </summary>
    private void Tekstit()
    {
        int maxBlocks = 5;
        string myblocks = string.Empty;
        string restblocks = string.Empty;
        switch (buttonType)
        {
            case ButtonType.SFXVolume:
            {
                // A five-block bar: MyUtils.asciiRight is given the volume for the filled part and
                // 5 minus the volume for the rest, which is wrapped in a rich-text color tag.
                // Volume 3 gives asciiRight(3) followed by the tagged asciiRight(2).
                myblocks = MyUtils.asciiRight(SoundManager.Instance.getSfxVol());
                restblocks = "<color=#111111FF>" + MyUtils.asciiRight(maxBlocks - SoundManager.Instance.getSfxVol()) + "</color>";
                myText.text = myTranslation + ": " + myblocks + restblocks;
                break;
            }
            case ButtonType.MusicVolume:
            {
                myblocks = MyUtils.asciiRight(SoundManager.Instance.getMusVol());
                restblocks = "<color=#111111FF>" + MyUtils.asciiRight(maxBlocks - SoundManager.Instance.getMusVol()) + "</color>";
                myText.text = myTranslation + ": " + myblocks + restblocks;
                break;
            }
            case ButtonType.AmbientVolume:
            {
                myblocks = MyUtils.asciiRight(SoundManager.Instance.getAmbVol());
                restblocks = "<color=#111111FF>" + MyUtils.asciiRight(maxBlocks - SoundManager.Instance.getAmbVol()) + "</color>";
                myText.text = myTranslation + ": " + myblocks + restblocks;
                break;
            }
            case ButtonType.Shadows:
            {
                // Shadows follow the quality level rather than a setting of their own: level 0
                // shows OFF, any higher level ON.
                if (QualitySettings.GetQualityLevel() > 0)
                    myText.text = "SHADOWS: ON";
                else
                    myText.text = "SHADOWS: OFF";
                break;
            }
            case ButtonType.Quality:
            {
                // Shows the name of the current quality level, indexed into QualitySettings.names.
                myText.text = myTranslation + ": " + QualitySettings.names[QualitySettings.GetQualityLevel()];
                break;
            }
            case ButtonType.Resolution:
            {
                myText.text = "分辨率: " + Screen.width + "x" + Screen.height;
                break;
            }
            case ButtonType.Antialiasing:
            {
                int[] antiAliasingValue = new int[]
				{
					0,
					2,
					4,
					8
				};
                // The stored setting is an index into antiAliasingValue, so 2 shows "4X" and 3
                // shows "8X"; 0 shows OFF.
                if (PlayerPrefs.GetInt("Antialiasing") > 0)
                    myText.text = "ANTIALIASING: " + antiAliasingValue[PlayerPrefs.GetInt("Antialiasing")] + "X";
                else
                    myText.text = "ANTIALIASING: OFF";
                break;
            }
            case ButtonType.VideoFX:
            {
                if (PlayerPrefsX.GetBool("VideoFX"))
                    myText.text = "VHS FX: ON";
                else
                    myText.text = "VHS FX: OFF";
                break;
            }
            case ButtonType.DepthBlur:
            {
                if (PlayerPrefsX.GetBool("TiltShift"))
                    myText.text = "DEPTH BLUR: ON";
                else
                    myText.text = "DEPTH BLUR: OFF";
                break;
            }
            case ButtonType.MotionBlur:
            {
                if (PlayerPrefsX.GetBool("MotionBlur"))
                    myText.text = "MOTION BLUR: ON";
                else
                    myText.text = "MOTION BLUR: OFF";
                break;
            }
            case ButtonType.Bloom:
            {
                if (PlayerPrefsX.GetBool("Bloom"))
                    myText.text = "BLOOM: ON";
                else
                    myText.text = "BLOOM: OFF";
                break;
            }
            case ButtonType.AmbientOcclusion:
            {
                if (PlayerPrefsX.GetBool("AmbientOcclusion"))
                    myText.text = "AMBIENT OCCLUSION: ON";
                else
                    myText.text = "AMBIENT OCCLUSION: OFF";
                break;
            }
            case ButtonType.ChromaticAberration:
            {
                if (PlayerPrefsX.GetBool("ChromaticAberration"))
                    myText.text = "CHROMATIC ABERRATION: ON";
                else
                    myText.text = "CHROMATIC ABERRATION: OFF";
                break;
            }
            case ButtonType.Noise:
            {
                if (PlayerPrefsX.GetBool("Noise"))
                    myText.text = "NOISE: ON";
                else
                    myText.text = "NOISE: OFF";
                break;
            }
            case ButtonType.Vignette:
            {
                if (PlayerPrefsX.GetBool("Vignette"))
                    myText.text = "VIGNETTE: ON";
                else
                    myText.text = "VIGNETTE: OFF";
                break;
            }
            case ButtonType.Weather:
            {
                if (PlayerPrefsX.GetBool("Weather"))
                    myText.text = "WEATHER: ON";
                else
                    myText.text = "WEATHER: OFF";
                break;
            }
            case ButtonType.CarLights:
            {
                if (PlayerPrefsX.GetBool("CarLights"))
                    myText.text = "CAR LIGHTS: ON";
                else
                    myText.text = "CAR LIGHTS: OFF";
                break;
            }
            case ButtonType.CRTBlur:
            {
                if (PlayerPrefsX.GetBool("CRTBlur"))
                    myText.text = "CRT BLUR: ON";
                else
                    myText.text = "CRT BLUR: OFF";
                break;
            }
            case ButtonType.FPS:
            {
                if (PlayerPrefs.HasKey("FPS"))
                    myText.text = "FPS: " + PlayerPrefs.GetInt("FPS");
                else
                    myText.text = "FPS: -";
                break;
            }
            case ButtonType.CameraDist:
            {
                // With the key set but no GameManager, the label is left as it was.
                if (PlayerPrefs.HasKey("maxCameraDistance"))
                {
                    if (GameManager.Instance != null)
                    {
                        myText.text = "Camera Distance: " + GameManager.Instance.getCameraDist();
                    }
                }
                else
                    myText.text = "Camera Distance: -";
                break;
            }
            case ButtonType.CameraAngle:
            {
                if (PlayerPrefs.HasKey("CameraAngleName"))
                    myText.text = "CAMERA: " + PlayerPrefs.GetString("CameraAngleName");
                else
                    myText.text = "CAMERA: -";
                break;
            }
            case ButtonType.Compass:
            {
                myText.text = "COMPASS: " + GameManager.Instance.strCompassDir();
                break;
            }
            case ButtonType.TutorialDisable:
            {
                bool omega = GameManager.Instance.isOmegaMan();
                string freemodeMsg = (!omega) ? "自由驾驶: 关闭" : "自由驾驶: 打开";
                myText.text = freemodeMsg;
                break;
            }
            case ButtonType.Difficulty:
            {
                string difficultyName = "正常";
                // Any difficulty above 0 picks the second name; 0 or below keeps the first.
                if (GameManager.Instance.getDifficulty() > 0)
                {
                    difficultyName = "困难";
                }
                myText.text = cacheArrowLeft + " 难度: " + difficultyName + " " + cacheArrowRight;
                break;
            }
            case ButtonType.DeckSelect:
            {
                string deckString = "随机";
                // getDeckType() true picks the second filter name, false keeps the first.
                if (UpgradeManager.Instance.getDeckType())
                {
                    deckString = "手册";
                }
                myText.text = cacheArrowLeft + " 过滤器: " + deckString + " " + cacheArrowRight;
                break;
            }
        }
    }

    /// <summary>
    /// Unity only sends this to objects with a collider. It swaps in GameManager's hover cursor
    /// with its hotspot at the top-left.
    /// </summary>
    private void OnMouseEnter()
    {
        if (GameManager.Instance)
        {
            Cursor.SetCursor(GameManager.Instance.mouseOverCursor, Vector2.zero, CursorMode.Auto);
        }
    }

    private void OnMouseExit()
    {
        ZeroCursor();
    }

    /// <summary>
    /// A null texture puts back the system default cursor; called on mouse exit and at the start of
    /// every ClickAction.
    /// </summary>
    private void ZeroCursor()
    {
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }
}
