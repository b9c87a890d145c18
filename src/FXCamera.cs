using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class FXCamera : MonoBehaviour {

	public static FXCamera Instance = null;
	public postVHSPro myPostVHS;
	public void Awake ()
	{
		// Only the first instance survives; later copies destroy their own object.
		if (Instance == null)
		{
			Instance = this;
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
		
		// Here we are saying that the GameObject this script is attached to, and all it's components should not be destroyed when a new scene is loaded.
		DontDestroyOnLoad(gameObject);
	}

	void Update ()
	{
		if(myPostVHS != null)
		{
			// The preference is read every frame, so a settings change applies without a restart.
			bool crtBlur = PlayerPrefsX.GetBool("CRTBlur");

			myPostVHS.bleedOn = crtBlur;
			myPostVHS.signalNoiseOn = crtBlur;
		}

	}


}
