/*
 * On loading the title menu, clears any pause, saves the deck and sets up the in-app purchase
 * list. If the current level is not purchased or is a test level, it first falls back to the
 * default level.
 */
using UnityEngine;

public class TitleMenuSettings : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

        // Without both managers, none of the steps run.
        if (GameManager.Instance == null || UpgradeManager.Instance == null)
        {
            return;
        }

        GameManager.Instance.ForceUnPause();
        UpgradeManager.Instance.SaveDeck();

        if (!UpgradeManager.Instance.getCurrentLevelPurchaseStatus() || GameManager.Instance.isTestLevel(PlayerPrefs.GetString("CurrentLevel")))
        {
            GameManager.Instance.DefaultLevel();
        }

        GameManager.Instance.SetupIAPList();

    }
}
