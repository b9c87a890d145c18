/*
 * Shows a countdown for delay seconds, then loads the map saved under PlayedMap, or shop when that
 * name is missing or shorter than two characters.
 */
using UnityEngine;

public class Mainos : MonoBehaviour
{
    public TextMesh timer;
    float continueTime = 8f;
    float delay = 8f;
    float timeLeft = 8f;
    // Use this for initialization
    void Start()
    {
        timeLeft = delay;
        continueTime = Time.time + delay;
        Invoke("Continue", delay);
    }

    // Update is called once per frame
    void Update()
    {
        // Rounds to hundredths, so 3.456 s left shows as 3.46; negative values are clamped to 0.
        timeLeft = Mathf.Round((continueTime - Time.time) * 100f) / 100f;
        if (timeLeft < 0)
        {
            timeLeft = 0;
        }

        if (timer)
        {
            timer.text = "" + timeLeft;
        }
    }

    void Continue()
    {
        string levelis = PlayerPrefs.GetString("PlayedMap");
        if (levelis == null || levelis.Length < 2)
        {
            levelis = "shop";
        }
        MySceneLoader.LoadLevel(levelis);
        
    }
}
