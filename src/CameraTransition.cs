/*
 * Plays short randomized VHS glitch transitions on the camera. Start reads the VideoFX preference,
 * storing true when it is missing. It then resets the effect and applies the setting; poisPaalta
 * marks effects as off and makes most methods return early. Vaihto and Snadi start a transition by
 * randomizing the line target and duration. Update then animates the effect and advances timer
 * until it passes transitionTime plus randomTime, when Reset restores the resting values.
 * debugDisable turns every method into a no-op.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraTransition : MonoBehaviour {
	
	public Camera myCam;
	public postVHSPro myPostVHS;
	public VignetteAndChromaticAberration myVignet;
	public bool debugDisable;

	private float timer;
	private float randomTime;
	private bool vaihto;
	private bool poisPaalta;

	private float screenLinesStartValue = 240;
	private float screenLinesEndValue = 24;
	private float animSpeed = 15;
	private float transitionTime = 0.3f;
	private float randomLines = 0.3f;


	void Start ()
	{
		if(debugDisable)
		{
			return;
		}
		if(!PlayerPrefs.HasKey("VideoFX") )
		{
			PlayerPrefsX.SetBool("VideoFX", true);
		}
		// Stored before Activate runs, so Update and Animate already see the off state.
		poisPaalta = !PlayerPrefsX.GetBool("VideoFX");
		if(myPostVHS != null)
		{
			screenLinesStartValue = myPostVHS.screenLinesNum;
			myPostVHS.tapeNoiseOn = false;
			myPostVHS.bleedOn = false;
			myPostVHS.signalTweakOn = true;
		}
		Reset();
		Activate(PlayerPrefsX.GetBool("VideoFX"));
	}

	
	void Update ()
	{
		if(debugDisable)
		{
			return;
		}
		if(poisPaalta)
		{
			return;
		}
		if(vaihto)
		{
			Animate();
			timer += Time.deltaTime;
		}
		
		// timer only grows while vaihto is set, so Reset fires only at the end of a transition.
		if(timer > transitionTime + randomTime)
		{
			Reset();
		}
	}

	private void Activate (bool aktiivinen)
	{
		if(debugDisable)
		{
			return;
		}
		poisPaalta = !aktiivinen;
		// Jos äsken sammutettiin.
		if(poisPaalta)
		{
			// Turning effects off immediately restores the resting values.
			Reset();
		}

		if(myPostVHS != null)
		{
			myPostVHS.signalNoiseOn = true;
			myPostVHS.signalTweakOn = true;
		}

		if(myVignet != null)
		{
			// The vignette simply follows the setting.
			myVignet.enabled = aktiivinen;
		}
	}

	private void Animate()
	{
		if(debugDisable)
		{
			return;
		}
		// Ei materiaalia.
		if(poisPaalta || myPostVHS == null)
		{
			return;
		}
		// Tape noise
		
		myPostVHS.tapeNoiseAmount = Mathf.Lerp(myPostVHS.tapeNoiseAmount, 0.1f, Time.deltaTime * animSpeed);
		// Noise eases toward 0.1 at rate deltaTime times 15 and stays within 0.1–0.64, starting
		// from the 0.64 set by Reset.
		myPostVHS.tapeNoiseAmount = Mathf.Clamp(myPostVHS.tapeNoiseAmount, 0.1f, 0.64f);
		// Sruuli
		if(timer < transitionTime / 2f)
		{
			myPostVHS.screenLinesNum = Mathf.Lerp(myPostVHS.screenLinesNum, screenLinesEndValue + randomLines, Time.deltaTime * animSpeed);
		}
		else
		{
			myPostVHS.screenLinesNum = Mathf.Lerp(myPostVHS.screenLinesNum, screenLinesStartValue, Time.deltaTime * animSpeed);
		}
		   
		// Keeps lines between the end and start values, so a negative randomLines cannot push them
		// below the end value.
		myPostVHS.screenLinesNum = Mathf.Clamp(myPostVHS.screenLinesNum, screenLinesEndValue, screenLinesStartValue);

	}

	void Vaihto ()
	{
		if(debugDisable)
		{
			return;
		}
		if(poisPaalta)
		{
			return;
		}
	
		if(myPostVHS)
		{
			myPostVHS.enabled = true;
			myPostVHS.tapeNoiseOn = true;
		}
		
		// With start 240 and end 24, randomLines falls in -12 to 216 and randomTime in -0.15 to
		// 0.45, so a transition lasts 0.15 to 0.75 seconds.
		randomLines = Random.Range(-screenLinesEndValue / 2f, screenLinesStartValue - screenLinesEndValue);
		randomTime = Random.Range(-(transitionTime / 2f), transitionTime + transitionTime / 2f);
		timer = 0;
		vaihto = true;
	}

	void Snadi ()
	{
		if(debugDisable)
		{
			return;
		}
		if(poisPaalta)
		{
			return;
		}
		// randomLines falls in 0 to 216 and randomTime in -0.15 to 0, giving a shorter transition
		// of 0.15 to 0.3 seconds.
		randomLines = Random.Range(0f, screenLinesStartValue - screenLinesEndValue);
		randomTime = Random.Range(-transitionTime / 2f, 0);
		timer = 0;
		vaihto = true;
	}
	void Reset ()
	{
		if(debugDisable)
		{
			return;
		}
		timer = 0;
		vaihto = false;
		if(myPostVHS)
		{
			myPostVHS.tapeNoiseAmount = 0.64f;		// maximum tape noise
			myPostVHS.tapeNoiseOn = false;
			myPostVHS.screenLinesNum = screenLinesStartValue;			// amount of vertical lines in static
			myPostVHS.signalTweakOn = true;
		}
	}


}
