/*
 * Saves the assigned TextMesh's starting text at Start, and skips this when none is set.
 */
using UnityEngine;

public class BankGuide : MonoBehaviour {
	public TextMesh myText;
	private string origText = string.Empty;

	private void Start() {
		if (!myText) {
			return;
		}

		origText = myText.text;
	}
}
