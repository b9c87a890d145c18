using UnityEngine;

/// <summary>
/// The game's logging entry point; every message goes through Debug.Log.
/// </summary>
public static class MyDebug {

	public static void Log(string message) {
		Debug.Log(message);
	}
}
