using UnityEngine;

/// <summary>
/// Whether a camera sees this object's renderer now, kept by the renderer's visibility messages.
/// </summary>
public class CurrentVisibility : MonoBehaviour {

	public bool isVisible;

	void OnBecameVisible() {
		isVisible = true;
	}

	void OnBecameInvisible() {
		isVisible = false;
	}
}
