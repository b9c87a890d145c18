using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// Hides the renderer while the left button is held, except when exactly one gamepad is connected.
/// </summary>
public class MouseHide : MonoBehaviour 
{
	public Renderer rendi;
	public ParticleSystem particleRendi;
	/// <summary>
	/// Remembers the last state so enabled is written only when the held state changes.
	/// </summary>
	private bool hidden;

	// Use this for initialization
	void Start () {			
	}
	
	// Update is called once per frame
	void Update () 
	{
		// If no material items are assigned
		if(rendi == null)
		{
			return;
			
		}

		// Mouse down
		if(Input.GetMouseButton(0) && GamepadManager.Instance.getDeviceCount() != 1)
		{
			// If it wasn't hidden previously
			if(hidden != true)
			{
				// Hide it then!
				hidden = true;
				rendi.enabled = false;
				
			}

		} else
		{
			// Visible
			if(hidden == true)
			{
				hidden = false;
				rendi.enabled = true;
				
			}
			
		}
		
		
		
	}


}
