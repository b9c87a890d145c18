/*
 * Sets up saved preferences at startup through PlayerPrefs and the PlayerPrefsX helper. Language
 * and the compass toggle get defaults only when missing. Some unlocks and all visual effects are
 * written on every run. The saved quality level is checked and then applied. A default level is
 * stored if none exists, and everything is saved to disk at the end.
 */
using UnityEngine;

public class FirstBootSettings : MonoBehaviour {
	void Start () 
	{
		string appKey = "YOUR_ADMOB_APP_ID";

		if (!PlayerPrefs.HasKey ("Language")) 
		{
			PlayerPrefs.SetInt("Language",0);
		}


		if (!PlayerPrefs.HasKey ("CompassToggle")) 
		{
			PlayerPrefsX.SetBool ("CompassToggle", true);
		}

		// Unlike the guarded keys above, these writes run on every start, so earlier saved values
		// are overwritten.
		PlayerPrefsX.SetBool ("DESERT", true);
		PlayerPrefsX.SetBool (UpgradeManager.Instance.getCarName(0), true);
		PlayerPrefsX.SetBool (UpgradeManager.Instance.getCarName(1), true);


		PlayerPrefsX.SetBool ("VideoFX", false);
		PlayerPrefsX.SetBool ("TiltShift", false);
		PlayerPrefsX.SetBool ("DepthBlur", false);
		PlayerPrefsX.SetBool ("Bloom", false);
		PlayerPrefsX.SetBool ("MotionBlur", false);
		PlayerPrefsX.SetBool ("AmbientOcclusion", false);
		PlayerPrefsX.SetBool ("ChromaticAberration", false);
		PlayerPrefsX.SetBool ("Noise", false);
		PlayerPrefsX.SetBool ("Vignette", false);
		PlayerPrefsX.SetBool ("CRTBlur", false);
		PlayerPrefsX.SetBool ("Weather", false);
		PlayerPrefsX.SetBool ("CarLights", false);

		PlayerPrefs.SetInt("previousTrophyLevel",1);

		// Highest quality index, for example 2 when three quality names exist.
		int numOfQualityLevels = QualitySettings.names.Length - 1;

		if (!PlayerPrefs.HasKey ("SetQuality")) {
			PlayerPrefs.SetInt("SetQuality",numOfQualityLevels);
		}

		// Stored values of 0 or 1 are kept; any other value is replaced with the highest index
		// before it is applied.
		if (PlayerPrefs.GetInt ("SetQuality") < 0 || PlayerPrefs.GetInt ("SetQuality") > 1) {
			PlayerPrefs.SetInt ("SetQuality", numOfQualityLevels);
		}

		int q = PlayerPrefs.GetInt ("SetQuality");
		QualitySettings.SetQualityLevel (q, true);

		if (!PlayerPrefs.HasKey ("CurrentLevel")) 
		{
			MyDebug.Log("Reset to default level");
			PlayerPrefs.SetString("CurrentLevel","desert");
			PlayerPrefs.SetInt("SelectedLevel",1);
		}
		// Writes the changes to disk now rather than waiting for the application to quit.
		PlayerPrefs.Save ();
	}
}
