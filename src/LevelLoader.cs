/*
 * Loading screen that loads the level stored under the CurrentLevel preference asynchronously,
 * showing a percentage and a growing bar. It then holds the new scene back until the player taps
 * or autoContinue is set. Awake picks the level and resets the UI, and Start runs the load
 * coroutine. The coroutine sets loadingDone, which lets Update forward taps to TouchTap. TouchTap
 * hides the progress UI and sets allowSceneActivation, which lets the held load finish.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public partial class LevelLoader : MonoBehaviour
{
    public GameObject progressbar;
    public GameObject progressbarBG;
    public float progress = 0;
    public TextMesh levelname;
    public TextMesh carname;
    string nextLevel;
    public string lName = "";
    string currentHighscoreId;
    string currentFastestlapId;
    public bool manualSelection = false;
    public string manualLevel = "desert";

    public TextMesh loadingText;
    public TextMesh guideText;

    string prosentti = "";

    IEnumerator coroutine;
    public bool autoContinue;
    bool loadingDone;
    AsyncOperation ao;

    void Awake()
    {
        loadingDone = false;
        if (guideText != null)
        {
            guideText.gameObject.SetActive(false);
        }

        if (loadingText != null)
        {
            loadingText.gameObject.SetActive(true);
        }

        if (progressbarBG != null)
        {
            progressbarBG.SetActive(true);
        }

        if (progressbar != null)
        {
            progressbar.SetActive(true);
        }

        if (levelname != null)
        {
            levelname.text = " ";
        }
        if (carname != null)
        {
            carname.text = " ";
        }

        // With manualSelection set, the preference is overwritten before it is read below, so
        // manualLevel is what gets loaded.
        if (manualSelection)
        {
            MyDebug.Log("LevelLoader");
            PlayerPrefs.SetString("CurrentLevel", manualLevel);
            if (GameManager.Instance != null)
            {
                GameManager.Instance.setCurrentLevelSelection(manualLevel);
            }
        }

        // Empty or one-character names fall back to the title scene.
        if (PlayerPrefs.GetString("CurrentLevel") != null && PlayerPrefs.GetString("CurrentLevel").Length > 1)
        {
            nextLevel = PlayerPrefs.GetString("CurrentLevel");
        }
        else
        {
            nextLevel = "title";
        }

        lName = nextLevel;
        // Keys built from the level name: for example, desert gives desert_time and desert_lap.
        currentHighscoreId = nextLevel + "_time";
        currentFastestlapId = nextLevel + "_lap";

        if (levelname != null)
        {
            levelname.text = GameManager.Instance.getMapNickname(PlayerPrefs.GetString("CurrentLevel")).ToUpper();
        }
        if (progressbar != null)
        {
            progressbar.transform.localScale = Vector3.one;
        }

        if (GameManager.Instance != null)
        {
            // Tells GameManager the loading screen is not finished yet; the coroutine reports true
            // once the scene is ready.
            GameManager.Instance.LoadingDone(false);
        }

    }

    void Start()
    {
        coroutine = AsynchronousLoad(nextLevel);
        StartCoroutine(coroutine);
    }

    void Update()
    {
        if (autoContinue) { return; }
        // Taps are ignored until the coroutine reports the scene ready. A held mouse button
        // counts, so this fires on every frame the button is down.
        if (loadingDone == true)
        {
            if (Input.touchCount > 0 || Input.GetMouseButton(0)) // mouse fordebug
            {
                TouchTap();
            }
        }
    }

    public void TouchTap()
    {
        if (guideText)
        {
            guideText.text = LocalizationManager.Instance.getTranslation("lang_starting");
            guideText.gameObject.SetActive(true);
        }

        if (loadingText)
        {
            loadingText.gameObject.SetActive(false);
        }

        if (progressbar)
        {
            progressbar.SetActive(false);
        }

        if (progressbarBG)
        {
            progressbarBG.SetActive(false);
        }

        if (ao != null)
        {
            ao.allowSceneActivation = true;
        }
    }
    IEnumerator AsynchronousLoad(string scene)
    {
        yield return null;

        ao = SceneManager.LoadSceneAsync(scene);
        // Holding activation keeps the load at progress 0.9 with isDone false until TouchTap
        // releases it, so the loop below keeps running in the meantime.
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            // Scales the 0 to 0.9 range to 0 to 1: a raw 0.45 gives 0.5, which shows as 50% and a
            // bar z scale of 7.5.
            progress = Mathf.Clamp01(ao.progress / 0.9f);
            prosentti = Mathf.Ceil(progress * 100) + "%";
            if (loadingText != null)
            {
                loadingText.text = LocalizationManager.Instance.getTranslation("lang_loading") + " " + prosentti;
            }

            if (progressbar != null)
            {
                progressbar.transform.localScale = new Vector3(1, 1, 15 * progress);
            }


            // Reached once the scene is loaded but held back; the loop keeps passing through here
            // on each frame until activation completes.
            if (ao.progress == 0.9f)
            {
                loadingDone = true;
                GameManager.Instance.LoadingDone(true);
                if (autoContinue)
                {
                    TouchTap();
                }
                else
                {
                    if (guideText)
                    {
                        guideText.text = "TAP THE SCREEN TO CONTINUE";
                        guideText.gameObject.SetActive(true);
                    }
                }
                if (loadingText)
                {
                    loadingText.gameObject.SetActive(false);
                }

                if (progressbar)
                {
                    progressbar.SetActive(false);
                }

                if (progressbarBG)
                {
                    progressbarBG.SetActive(false);
                }


            }

            yield return null;
        }
    }
}
