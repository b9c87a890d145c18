/*
 * Syncs camera image effects with stored settings. The VideoFX pref toggles the VHS and vignette
 * effects, and the TiltShift pref toggles depth of field and tilt-shift. Antialiasing runs only at
 * the highest quality level. Depth of field focuses on the player transform, which is assigned
 * once it exists.
 */
using UnityEngine;

public class VideoFXSetting : MonoBehaviour {
	
	public postVHSPro pVHSPro;

	public UnityStandardAssets.ImageEffects.TiltShift tiltShift;

	public UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vignette;
	public UnityStandardAssets.ImageEffects.DepthOfField dof;

	public UnityStandardAssets.ImageEffects.Antialiasing antialias;
	
	int maxQuality = 2;
	int currentQuality = 1;
	bool useAA = true;
	bool paalla = true;
	
	void Start(){
		// Highest quality index. For example, six quality levels give 5.
		maxQuality = QualitySettings.names.Length - 1;
		currentQuality = QualitySettings.GetQualityLevel();

		if(currentQuality == maxQuality){
			useAA = true;
		} else {
			useAA = false;
		}

		if(dof != null && GameManager.Instance != null){
			dof.focalTransform = GameManager.Instance.getPlayerTransform();
		}

		TiltShift( PlayerPrefsX.GetBool("TiltShift") );
		Efektit( PlayerPrefsX.GetBool("VideoFX") );
		Antialias(useAA);
	}

	void Update(){
		// Fills the focus target later if the player spawns after Start.
		if(dof != null && GameManager.Instance != null && GameManager.Instance.getPlayerTransform() != null
		   && dof.focalTransform == null){
			dof.focalTransform = GameManager.Instance.getPlayerTransform();
		}


		// Without pVHSPro, Update returns here and no pref is re-applied after Start.
		if(pVHSPro == null){
			return;
		}

		// Re-read every frame so that settings changes take effect immediately.
		paalla = PlayerPrefsX.GetBool("VideoFX");
		
		Efektit( paalla );
		
		TiltShift( PlayerPrefsX.GetBool("TiltShift") );

		if(currentQuality == maxQuality){
			useAA = true;
		} else {
			useAA = false;
		}

		Antialias(useAA);
	}
	
	void Efektit(bool setting){
		
		if(pVHSPro != null){
			pVHSPro.enabled = setting;
		}

		if(vignette != null){
			vignette.enabled = setting;
		}
	}
	

	void TiltShift(bool setting){

		if(dof != null){
			dof.enabled = setting;
		}


		if(tiltShift != null){
			tiltShift.enabled = setting;
		}
	}
	
	void Antialias(bool setting){
		
		if(antialias != null){
			antialias.enabled = setting;
		}
	}
}
