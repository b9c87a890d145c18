/*
 * Runs a language picker. Browse steps the language with wrap-around, saves and applies it through
 * LocalizationManager, and shows the matching material. Click saves and applies the current
 * choice, then loads the title scene. Awake restores the saved language and goes straight on to
 * the title if one was chosen before.
 */
using UnityEngine;

public class LanguageButton : MonoBehaviour {
	
	
	public AudioSource myAudio;
    public Renderer myRend;

    public Material[] myMat;
    public Kieli kielivalinta;
    public bool useGamepad;
    private string goTo = "title";
    private int languageCount = 7;
	
	public enum Kieli{english=0, francais=1, spain=2, german=3, italy=4, portuguese=5, finnish=6};
    
    public void Awake()
    {

        // The count comes from the enum's names, so it is 7 and follows any change to Kieli.
        languageCount = System.Enum.GetNames(typeof(Kieli)).Length;

        // The inspector value sets the material first, and the saved language then replaces it;
        // both steps skip indexes past the material array.
        if ((int)kielivalinta < myMat.Length )
        {
            myRend.material = myMat[(int)kielivalinta];
        }

        // If no language has been saved, GetInt returns 0, which is english.
        kielivalinta = (Kieli)PlayerPrefs.GetInt("Language");

        if ((int)kielivalinta < myMat.Length)
        {
            myRend.material = myMat[(int)kielivalinta];
        }

        // A player who already chose a language skips the picker through the same path as a
        // confirm.
        if (PlayerPrefsX.GetBool("LanguageChosen"))
        {
            Click(0);
        }
    }

    void Update()
    {
        if (!useGamepad)
        {
            return;
        }

        if (GamepadManager.Instance.Confirm())
        {
            Click(0);
        }
    }

    public void Click(int i)
    {
        PlayerPrefs.SetInt("Language", (int)kielivalinta);
        PlayerPrefsX.SetBool("LanguageChosen", true);
        LocalizationManager.Instance.ChangeLanguage((int)kielivalinta);
        MySceneLoader.LoadLevel(goTo);
    }

    public void Browse(int dir)
    {
        if (myAudio)
        {
            myAudio.Play();
        }

        int lang = (int)kielivalinta;
        lang += dir;
        // Wrapping covers one step past either end: from 0 with dir -1 it goes to 6, and from 6
        // with dir +1 it goes to 0.
        if (lang < 0)
        {
            lang = languageCount - 1;
        }
        else if (lang >= languageCount)
        {
            lang = 0;
        }

        kielivalinta = (Kieli)lang; 
        PlayerPrefs.SetInt("Language", (int)kielivalinta);
        PlayerPrefsX.SetBool("LanguageChosen", true);
        LocalizationManager.Instance.ChangeLanguage((int)kielivalinta);

        if ((int)kielivalinta < myMat.Length)
        {
            myRend.material = myMat[(int)kielivalinta];
        }
    }
}
