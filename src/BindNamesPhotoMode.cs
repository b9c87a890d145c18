/*
 * Each frame, builds a two-line guide on this object's TextMesh: a coloured action title and its
 * input text. Several entries come from GamepadManager binding names, upper-cased, and some
 * abbreviations are expanded. The rest are fixed strings. Nothing happens until both the manager
 * instance and a TextMesh exist.
 */
using UnityEngine;

/// <summary>
/// Fetches Photo Mode input settings and displays them as a guide on the photo mode page.
/// </summary>
public class BindNamesPhotoMode : MonoBehaviour {
	private string[] debug = new string[] {
		"Turbo",
		"Handbrake",
		"Use Item",
		"Nudge",
		"Steer Left",
		"Steer Right",
		"Accelerate",
		"Brake/Reverse"
	};

	/// <summary>
	/// Titles parallel to tekstit; myType picks one pair, so it must be 0 to 8.
	/// </summary>
	private string[] otsikot = new string[] {
		"MOVE FORWARD",
		"MOVE BACKWARD",
		"MOVE LEFT",
		"MOVE RIGHT",
		"MOVE UP",
		"MOVE DOWN",
		"TAKE PHOTO",
		"EXIT",
		"HIDE/SHOW THIS GUIDE"
	};

	/// <summary>
	/// Rebuilt in full every frame before myText is set.
	/// </summary>
	private string[] tekstit = new string[9];

	private TextMesh myText;
	public int myType = 0;

	private void Start() {
		if (myText == null && this.GetComponent<TextMesh>() != null) {
			myText = this.GetComponent<TextMesh>();
		}
	}

	// Update is called once per frame
	void Update() {
		if (GamepadManager.Instance != null && myText != null) {
			// Joins the names returned for action index 6 with second argument 0 and 1; bind2 to
			// bind4 do the same for 7, 4 and 5.
			string bind1 = GamepadManager.Instance.getBindingName(6, 0) + " / " + GamepadManager.Instance.getBindingName(6, 1);
			bind1 = bind1.ToUpper();
			// Runs after ToUpper, so the match only sees upper-case names.
			bind1 = bind1.Replace("RT", "RTRIGGER");

			string bind2 = GamepadManager.Instance.getBindingName(7, 0) + " / " + GamepadManager.Instance.getBindingName(7, 1);
			bind2 = bind2.ToUpper();
			bind2 = bind2.Replace("LT", "LTRIGGER");

			string bind3 = GamepadManager.Instance.getBindingName(4, 0) + " / " + GamepadManager.Instance.getBindingName(4, 1);
			bind3 = bind3.ToUpper();
			bind3 = bind3.Replace("LS LEFT", "LSTICK LEFT");

			string bind4 = GamepadManager.Instance.getBindingName(5, 0) + " / " + GamepadManager.Instance.getBindingName(5, 1);
			bind4 = bind4.ToUpper();
			bind4 = bind4.Replace("LS RIGHT", "LSTICK RIGHT");

			string bind5 = "UP ARROW /\nRSTICK UP";
			bind5 = bind5.ToUpper();

			string bind6 = "DOWN ARROW /\nRSTICK DOWN";
			bind6 = bind6.ToUpper();

			string bind7 = "USE STEAM SCREENSHOT KEY";
			bind7 = bind7.ToUpper();

			// Only the second-argument-1 binding is appended to the fixed key name here and in
			// bind9.
			string bind8 = "ESCAPE / " + GamepadManager.Instance.getBindingName(2, 1);
			bind8 = bind8.ToUpper();

			string bind9 = "BACKSPACE / " + GamepadManager.Instance.getBindingName(3, 1);
			bind9 = bind9.ToUpper();

			tekstit[0] = bind1;
			tekstit[1] = bind2;
			tekstit[2] = bind3;
			tekstit[3] = bind4;
			tekstit[4] = bind5;
			tekstit[5] = bind6;
			tekstit[6] = bind7;
			tekstit[7] = bind8;
			tekstit[8] = bind9;


			myText.text = "<color=#FF9900>" + otsikot[myType] + "</color>" + "\n" + tekstit[myType];
		}
	}
}
