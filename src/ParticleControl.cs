using UnityEngine;
using DarkTonic.MasterAudio;

public class ParticleControl : MonoBehaviour 
{

	private ParticleSystem[] children;
	private float[] origRates;
	int i;
	float particleRate = 1f;

	/// <summary>
	/// Rates are read before they are zeroed, so the original values stay available to Kaynnista.
	/// </summary>
	void Awake ()
	{
		children = GetComponentsInChildren<ParticleSystem> ();
		origRates = new float[children.Length];
		KeraaTiedot ();
		Sammuta ();
	}
	
	void Update ()
	{
	}

	// Store the original settings of the ps modules before turning them off
	void KeraaTiedot() 
	{
		i = 0;
		foreach (ParticleSystem ps in children) 
		{
			// Only the constant maximum of each rate curve is kept.
			origRates[i] = ps.emission.rate.constantMax;
			i++;
		}
	}
	

	/// <summary>
	/// Restores each child's stored rate, matched by the order GetComponentsInChildren returned in
	/// Awake.
	/// </summary>
	void Kaynnista() {

		i = 0;
		foreach (ParticleSystem ps in children) {
			particleRate = origRates[i];
			ps.SetEmissionRate (particleRate);
			i++;
		}	 
	}

	// Turn off the particles by changing their rate to 0
	void Sammuta() 
	{
		foreach (ParticleSystem ps in children) 
		{
			ps.SetEmissionRate(0);
		}
    }
}
