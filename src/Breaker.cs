/*
 * Forwards a kill request to the linked Breakable, if one is assigned.
 */
using UnityEngine;

public class Breaker : MonoBehaviour {

	public Breakable breakScript;

	// Make us break!
	public void Kill ()
	{
		if(breakScript)
		{
			breakScript.Break();
		}
	}

}
