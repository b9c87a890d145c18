/*
 * Plays a sound whenever the object is enabled, either through its own audio source or through the
 * sound manager.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class MyAudioSource : MonoBehaviour 
{
	public int channelSet = 0;
	public AudioClip audioClip;
	public bool randomize = false;
	public bool overrideChannel = false;
	public AudioSource myAudio;
	public bool ignoreSoundManager;

	void OnEnable() 
	{
		// Skip sound manager
		if(ignoreSoundManager)
		{
			// In this mode audioClip is not used.
			if(myAudio)
			{
				myAudio.Play();
				
			}
			
		} else
		{
			// Normal sound manager
			if(SoundManager.Instance != null && audioClip != null)
			{
				// Flags are checked in order, so overrideChannel wins over randomize, which wins
				// over a positive channelSet; otherwise the default channel plays.
				if(overrideChannel)
				{
					SoundManager.Instance.OverridePlaySingle(audioClip);
					
				} else if(randomize)
				{
					SoundManager.Instance.RandomizeSfx(audioClip, audioClip);
					
				}else if(channelSet > 0)
				{
					SoundManager.Instance.PlaySingle1(audioClip);
					
				} else
				{
					SoundManager.Instance.PlaySingle(audioClip);
					
				}
				
			}
			
		}
		
	}
}
