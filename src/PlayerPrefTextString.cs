/*
 * Shows a saved PlayerPrefs value in a text mesh between a prefix and a suffix, read once at start
 * and every frame when doUpdate is set. The stored type is chosen by myPrefType, with integers
 * shortened to thousands.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class PlayerPrefTextString : MonoBehaviour 
{
    public string playerPref = "Experience";
    public string prefix = string.Empty;
    public string suffix = string.Empty;
    private TextMesh myText;
    public bool doUpdate;

    public PrefType myPrefType;

    public enum PrefType
    {
        integer,
        floatingPoint,
        textString
    }

    // Use this for initialization
    void Start()
    {
        if (this.GetComponent<TextMesh>() != null)

        {
            myText = this.GetComponent<TextMesh>();

        }
        else
        {
            Debug.Log("error");
            // Leaving myText null here also keeps Update from writing.
            return;
        }

        UpdateText();
    }

    void Update ()
    {
        if (!doUpdate || myText == null) return;
        UpdateText();
    }

    void UpdateText()
    {
        string textValue = string.Empty;

        switch (myPrefType)
        {
            case PrefType.integer:

                int myInt = 0;

                // A missing key shows as 0, or as empty text for strings.
                if (PlayerPrefs.HasKey(playerPref))
                {
                    myInt = PlayerPrefs.GetInt(playerPref);

                }

                textValue = formattedThousands(myInt);
                break;

            case PrefType.floatingPoint:

                float myFloat = 0f;

                if (PlayerPrefs.HasKey(playerPref))
                {
                    myFloat = PlayerPrefs.GetFloat(playerPref);

                }

                textValue += myFloat;
                break;

            case PrefType.textString:

                string myString = string.Empty;

                if (PlayerPrefs.HasKey(playerPref))
                {
                    if (PlayerPrefs.GetString(playerPref) != null)
                    {
                        myString = PlayerPrefs.GetString(playerPref);

                    }

                }

                textValue += myString;
                break;

        }

        string finalString = prefix + textValue + suffix;
        myText.text = finalString;
    }

    /// <summary>
    /// Values below 1000, negatives included, print as they are; larger ones are divided by 1000,
    /// kept to three decimals and given a k, so 12345 becomes 12.345k and 1500 becomes 1.5k.
    /// </summary>
    public string formattedThousands(int luku)
    {
        float onluvuksi = 0;
        if (luku < 1000)
        {
            return string.Empty + luku;
        }
        onluvuksi = luku / 1000.0f;
        onluvuksi = Mathf.Round(onluvuksi * 1000) / 1000.0f;
        return onluvuksi + "k";
    }


}
