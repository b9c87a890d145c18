/*
 * Animates the VHS effect every frame from a ping-pong of time between 0 and animTime. The same
 * value sets tape noise and, as a fraction of screenLinesEndValue, the screen line count. For
 * example, at time 0.7 with animTime 0.5 it gives 0.3, so noise is 0.3 and lines are 7.2.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraAnimTest : MonoBehaviour {
	
	public postVHSPro myPostVHS;


	private float timer;
	private float randomTime;
	private bool vaihto;
	public float animTime = 0.5f;
	private bool poisPaalta;

	private float anim;
	private float screenLinesStartValue = 240;
	private float screenLinesEndValue = 24;
	private float animSpeed = 15;
	private float transitionTime = 0.3f;
	private float randomLines = 0.3f;


	void Start ()
	{
		if(myPostVHS != null)
		{
			// The effect's own line count replaces the default start value.
			screenLinesStartValue = myPostVHS.screenLinesNum;
			myPostVHS.tapeNoiseOn = false;
			myPostVHS.signalTweakOn = true;
		}
	}

	
	void Update ()
	{
		Animate();
	}
	

	private void Animate()
	{
		anim = Mathf.PingPong(Time.time, animTime);
		
		if(myPostVHS)
		{
			myPostVHS.tapeNoiseAmount = anim;
		}
		if(myPostVHS)
		{

			myPostVHS.screenLinesNum = anim * screenLinesEndValue;
		}

	}


	/// <summary>
	/// Unity calls a method of this name in the editor when the component is added or reset; it
	/// restores the resting noise and line values.
	/// </summary>
	void Reset ()
	{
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
