/*
 * Each frame, writes the nickname of the level saved under "CurrentLevel" to a TextMesh,
 * optionally in title case or upper case.
 */
using UnityEngine;

public class TextLevelname : MonoBehaviour
{

    public TextMesh myText;
    private string teksti = "";
    public bool uppercase = false;
    public bool titlecase = false;
    // Use this for initialization
    void Start()
    {
        if (myText == null)
        {
            myText = GetComponent<TextMesh>();
        }
    }

    void Update()
    {
        // The lookup runs every frame, so the text follows changes to the saved level.
        teksti = "" + GameManager.Instance.getMapNickname(PlayerPrefs.GetString("CurrentLevel"));

        // titlecase wins when both flags are set.
        if (titlecase)
        {
            teksti = GameManager.Instance.ToTitleCase(teksti);
        }
        else if (uppercase)
        {
            teksti = teksti.ToUpper();
        }
        myText.text = teksti;
    }
}
