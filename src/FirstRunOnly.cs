using UnityEngine;

/// <summary>
/// this script just deactivates the gameobject if we have run the game once already
/// Open this script to see how to detect first run.
/// </summary>

public class FirstRunOnly : MonoBehaviour 
{
	void Start () 
	{
		// If no GameManager exists, the object stays active.
		if (GameManager.Instance != null && GameManager.Instance.isFirstRunDone ()) {
			gameObject.SetActive (false);
		}
	}
}
