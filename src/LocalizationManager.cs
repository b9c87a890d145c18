using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton kept across scene loads that gives the game's texts in the chosen language. The texts
/// come from Resources/Translations: a header line, then one line a key, holding the key and its
/// text in the seven languages in LanguageButton.Kieli order, separated by tabs.
/// </summary>
public class LocalizationManager : MonoBehaviour {

	public static LocalizationManager Instance = null;

	// Each key's line split at the tabs: the key at index 0, then one text a language.
	private Dictionary<string, string[]> texts = new Dictionary<string, string[]>();
	private int language;

	void Awake() {
		// Later copies, such as one from loading the preload scene again, destroy themselves.
		if(Instance==null) {
			Instance = this;
		} else if(Instance!=this) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);

		// The saved choice. Without the key this is 0, english, the same default that
		// FirstBootSettings writes.
		language = PlayerPrefs.GetInt("Language");

		string[] lines = Resources.Load<TextAsset>("Translations").text.Split('\n');
		// Line 0 is the header.
		for (int i = 1; i < lines.Length; i++) {
			string line = lines[i].TrimEnd('\r');
			if (line.Length > 0) {
				string[] row = line.Split('\t');
				texts[row[0]] = row;
			}
		}
	}

	/// <summary>
	/// The argument is a LanguageButton.Kieli value. Texts already on screen keep their language;
	/// only later getTranslation calls use the new one.
	/// </summary>
	public void ChangeLanguage(int kieli) {
		language = kieli;
	}

	/// <summary>
	/// The key's text in the current language. An unknown key gives the key itself, so the label
	/// shows what is missing.
	/// </summary>
	public string getTranslation(string key) {
		string[] row;
		if (texts.TryGetValue(key, out row)) {
			return row[language + 1];
		}
		return key;
	}
}
