/*
 * Once at Start, writes the trophy level number and its quoted name from UpgradeManager on two
 * lines. For example, level 3 named X gives CRIB LEVEL 3, then "X" on the next line.
 */
using UnityEngine;

public class TextTrophyLevel : MonoBehaviour
{

    public TextMesh myText;

    private int debugXP;

    // Use this for initialization
    void Start()
    {
        if (myText == null)
        {
            return;
        }

        debugXP = PlayerPrefs.GetInt("nExperience");

        myText.text = "CRIB LEVEL " + UpgradeManager.Instance.getCurrentTrophyLevel()
            + "\n" + "\"" + UpgradeManager.Instance.getCurrentTrophyLevelName() + "\"";
    }
}
