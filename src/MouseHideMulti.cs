using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// Hides the renderer while the left button is held, but only when exactly one gamepad is
/// connected. This is the opposite case to MouseHide.
/// </summary>
public class MouseHideMulti : MonoBehaviour 
{
	public Renderer rendi;
	public ParticleSystem particleRendi;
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
		if(Input.GetMouseButton(0) && GamepadManager.Instance.getDeviceCount() == 1)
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
