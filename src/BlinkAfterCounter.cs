using UnityEngine;

/// <summary>
/// Makes a text blink through a set of colours once the counter animation has finished.
/// </summary>
public class BlinkAfterCounter : MonoBehaviour {
	public TextMesh myText;
	private bool cacheDone;
	private string cacheCol = "#F2093EFF";
	private string cacheLang = "TAP HERE TO SKIP";
	private float flickerRate = 0.075f;
	private float nextFlicker;

	// This is the set of colours you can use in the HUD effect ( RRGGBBAA format ).
	string[] m_Colors = new string[] { "#2BC5FFFF", "#F2093EFF", "#E7FF00FF" };

	private int i;

	private void Awake() {
		cacheDone = false;
	}

	// Update is called once per frame
	void Update() {
		// Starts blinking once the counter animation stops.
		if (!NaviManager.Instance.getCounterAnimationStatus()) {
			if (!cacheDone) {
				// Captures the text once so the colour tags are not nested on each frame.
				cacheLang = myText.text;
				cacheDone = true;
			}

			// Changes colour every 0.075 seconds, cycling through the list.
			if (Time.time > nextFlicker) {
				Lista();
				nextFlicker = Time.time + flickerRate;
			}

			myText.text = "<color=" + cacheCol + ">" + cacheLang + "</color>";
		}
	}

	private void Lista() {
		i++;
		if (i >= m_Colors.Length || i < 0) {
			i = 0;
		}
		if (m_Colors == null || m_Colors.Length < 1 || m_Colors[i] == null) {
			return;
		}
		cacheCol = m_Colors[i];
	}
}
