using UnityEngine;

/// <summary>
/// Displays a GUI label with a beta testing notice at the bottom of the screen.
/// </summary>
public class BetaInfo : MonoBehaviour {
	public bool doRender = false;
	public GUISkin customGUI;
	public string suffix = "[BETA TESTING COPY]";
	private int myWidth = 172;
	private int myHeight = 20;

	public bool infot = true;

	public bool playerCanOperate = true;

	private bool add = true;

	private string additional = " --- GAME PROGRESS WILL BE RESET DURING REBOOT. -- PRESS [Y] TO TOGGLE THIS MESSAGE. -- PRESS [T] TO MARK TUTORIAL DONE.";

	private void Awake() {
		// The long notice is shown only when infot was set at load; toggling later has no effect
		// on it.
		add = infot;
		additional = add ?  " --- GAME PROGRESS WILL BE RESET DURING REBOOT. -- PRESS [Y] TO TOGGLE THIS MESSAGE. -- PRESS [T] TO MARK TUTORIAL DONE." : string.Empty;
	}

	// Update is called once per frame
	void Update() {
	}

	public void OnGUI() {
		if (!doRender) {
			return;
		}
		Render();
	}

	public void Render() {
		// The custom skin applies only while the extra notice is shown.
		if (add && customGUI) {
			GUI.skin = customGUI;
		}

		// The label spans the full screen width, starting 6 pixels from the left edge at the
		// bottom.
		myWidth = Screen.width;

		GUI.Label(new Rect(6, Screen.height - myHeight, myWidth, myHeight), "PAKO 2 " + suffix + additional);
	}
}
