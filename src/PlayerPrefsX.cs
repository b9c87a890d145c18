using UnityEngine;

/// <summary>
/// A bool kept in PlayerPrefs as an int: 1 for true, 0 for false. A missing key reads false.
/// </summary>
public static class PlayerPrefsX {

	public static bool GetBool(string key) {
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	public static void SetBool(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
