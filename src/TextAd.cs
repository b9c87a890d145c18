/*
 * Rotates upgrade adverts on a TextMesh: every 3.5 seconds it fetches an ad string from
 * UpgradeManager, shows it as "AVAILABLE IN …" and alternates the text between colours c1 and c2.
 * The text is blank while no upgrade is available or the manager is missing.
 */
using UnityEngine;

public class TextAd : MonoBehaviour
{
    public TextMesh myText;
    private float nextAd;
    private bool colorSwitch = false;
    private float delay = 3.5f;

    private Color fadeColor = Color.white;
    public Color c1 = Color.red;
    public Color c2 = Color.green;

    void Awake()
    {
        if (myText != null)
        {
            myText.text = "";
        }
    }

    void Start()
    {
        // Start's call sets c1, and the first ad flips to c2, so ads alternate c2, c1, c2 and so
        // on.
        Colorize();
    }

    void Update()
    {
        if (myText == null || UpgradeManager.Instance == null)
        {
            return;
        }

        NextAd();
    }

    void Colorize()
    {
        colorSwitch = !colorSwitch;
        if (colorSwitch)
        {
            fadeColor = c1;
        }
        else
        {
            fadeColor = c2;
        }

        if (myText != null)
        {
            myText.color = fadeColor;
        }
    }

    void NextAd()
    {
        // The text is cleared every frame here, but nextAd is left alone, so a new ad appears as
        // soon as an item becomes available and the timer has run out.
        if (UpgradeManager.Instance.NothingAvailable())
        {
            myText.text = "";
            return;
        }

        if (Time.time > nextAd)
        {
            Colorize();
            string myData = UpgradeManager.Instance.getAdForItem();
            myText.text = "AVAILABLE IN " + myData;
            nextAd = Time.time + delay;
        }
    }
}
