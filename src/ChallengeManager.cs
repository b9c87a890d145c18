using UnityEngine;

/// <summary>
/// Persistent singleton for the maps' records, kept in PlayerPrefs under the map's name: the time
/// record under "&lt;map&gt;_time" (the id LevelLoader makes) and the score record under
/// "&lt;map&gt;_score". A map without a record gives 0.
/// </summary>
public class ChallengeManager : MonoBehaviour {

	public static ChallengeManager Instance = null;

	void Awake() {
		if (Instance == null) {
			Instance = this;
		} else if (Instance != this) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}

	void Start() {
		MyDebug.Log("ChallengeManager initialize");
	}

	public float TimeRecord(string mapName) {
		return PlayerPrefs.GetFloat(mapName + "_time");
	}

	public int ScoreRecord(string mapName) {
		return PlayerPrefs.GetInt(mapName + "_score");
	}

	// A faster getaway or a bigger round than the map's record is the new record.
	public void NewTime(string mapName, float time) {
		if (TimeRecord(mapName) == 0 || time < TimeRecord(mapName)) {
			PlayerPrefs.SetFloat(mapName + "_time", time);
		}
	}

	public void NewScore(string mapName, int score) {
		if (score > ScoreRecord(mapName)) {
			PlayerPrefs.SetInt(mapName + "_score", score);
		}
	}

	// Hard reset: the records go with PlayerPrefs, this copy goes too, and the preload scene's
	// Loader makes a fresh one.
	public void Delete() {
		Destroy(gameObject);
	}
}
