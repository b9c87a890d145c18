/*
 * Fills a TextMesh once at Start with prefix + the translation for languageKey + suffix; later
 * language changes do not update it.
 */
using UnityEngine;

public class TextTranslation : MonoBehaviour
{
    public TextMesh myText;
    public string prefix = "";
    public string languageKey = "lang_settings";
    public string suffix = "";

    private string myTranslation = "";

    // Use this for initialization
    void Start()
    {
        myTranslation = LocalizationManager.Instance.getTranslation(languageKey);
        if (myText)
        {
            // A missing TextMesh skips the write, but the lookup has already run.
            myText.text = prefix + myTranslation + suffix;
        }
    }
}
