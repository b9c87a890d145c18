using UnityEngine;

/// <summary>
/// The name a place shows on the compass (CompassTarget), set on the place's object.
/// </summary>
public class MyName : MonoBehaviour {

	public string myName = string.Empty;

	public string getMyName() {
		return myName;
	}
}
