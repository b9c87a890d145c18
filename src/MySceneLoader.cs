using UnityEngine.SceneManagement;

/// <summary>
/// Scene loading by name over SceneManager.
/// </summary>
public static class MySceneLoader {

	public static void LoadLevel(string levelName) {
		SceneManager.LoadScene(levelName);
	}

	/// <summary>
	/// Loads the active scene again.
	/// </summary>
	public static void Reload() {
		SceneManager.LoadScene(loadedLevelName());
	}

	public static string loadedLevelName() {
		return SceneManager.GetActiveScene().name;
	}
}
