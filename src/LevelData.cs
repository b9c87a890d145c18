/*
 * When this level entry is enabled, it marks its level as the current selection in GameManager and
 * PlayerPrefs, then fills its title and record text meshes from ChallengeManager.
 */
using UnityEngine;



public class LevelData : MonoBehaviour
{

    public string levelName = "tutorial";

    public TextMesh myTitle;
    public TextMesh timeRecord;
    public TextMesh scoreRecord;
    public TextMesh myChallenges;

    private void OnEnable()
    {
        MyDebug.Log("LevelData");
        // Update GameManager or any other script that needs this data
        if (GameManager.Instance != null)
        {
            GameManager.Instance.setCurrentLevelSelection(levelName);
        }
        // The key persists across sessions, and Save writes it out at once instead of waiting for
        // shutdown.
        PlayerPrefs.SetString("CurrentLevel", levelName);
        PlayerPrefs.Save();
        Debug.Log($"CurrentLevel set to: {levelName}");



        myTitle.text = levelName.ToUpper();
        // Concatenating with string.Empty turns whatever type the record lookup returns into text.
        timeRecord.text = string.Empty + ChallengeManager.Instance.TimeRecord(levelName);
        scoreRecord.text = string.Empty + ChallengeManager.Instance.ScoreRecord(levelName);
    }
}
