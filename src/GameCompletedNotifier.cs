using UnityEngine;

public class GameCompletedNotifier : MonoBehaviour {
	public TextMesh myText;
	// Use this for initialization
	void Awake () {
		if (myText == null) {
			return; 
		}
		//Enable text only if new game completion is achieved.
		myText.text = string.Empty; 
		// While the game has never been completed a marker key is saved; once completed, that
		// marker shows "*NEW*".
		if (!PlayerPrefs.HasKey ("IsGameCompleted")) {
			PlayerPrefs.SetInt ("WasNotCompleted", 1);
		}else if(PlayerPrefs.HasKey ("WasNotCompleted")){
			myText.text = "*NEW*"; 
		}
	}
}
