/*
 * Restarts a particle system and its children from empty each time the object is enabled.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ParticleTree : MonoBehaviour 
{
	
	public ParticleSystem psParent;
	private ParticleSystem[] psChildren;

	void OnEnable() 
	{
		if(psParent == null)
		{
			Debug.Log(gameObject.name + " MISSING psParent");
			return;
			
		}

		JustParent();
	}
	
	void JustParent()
	{
		psParent.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
		psParent.Play(true);

	}


	void EachChild()
	{
		// If there aren't children in array, populate them
		if(psChildren == null || psChildren.Length < 1)
		{
			// The child list is gathered on first use and then reused.
			psChildren = GetComponentsInChildren<ParticleSystem>();

		}

		foreach (ParticleSystem ps in psChildren) 
		{
			ps.Clear();
			// Simulating one full duration fast-forwards each child so it looks already running
			// when it plays.
			ps.Simulate(ps.duration);
			ps.Play ();
		}
	}
	
	
}
