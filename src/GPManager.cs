/*
 * Runs Unity's Social API on the Google Play Games platform as one scene-persistent object:
 * sign-in and sign-out, leaderboard and achievement screens, score and achievement reporting, and
 * a leaderboard rank lookup. The sign-in state is copied into the PlayerPrefs int "Registered" (1
 * signed in, 0 otherwise) by Start, SignIn, SignOut and the authentication callbacks. Asynchronous
 * results arrive in callbacks that write PlayerPrefs or fields. LoadAchievements fills
 * loadedAchievements, which IsAchievementComplete then reads. LoadRank stores its key names in
 * fields that DidLoadLeaderboard reads when it runs, so the callback writes to whichever keys the
 * latest LoadRank set. debugMsg holds the most recent status text.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GPManager : MonoBehaviour
{
    #region singleton
    /// <summary>
    /// Set by the first instance to run Awake; any later copy destroys its own GameObject.
    /// </summary>
    public static GPManager Instance = null;
    #endregion

	public static string scoret;
	bool busy = false;

	// Indicates whether the achievement data has been loaded
	private IAchievement [] loadedAchievements = null;

	private string debugMsg = "hello";

    #region template
    // Use this for initialization

    public void Awake ()
	{
        if (Instance == null)
            Instance = this;
        else if (Instance != this)
        {
            MyDebug.Log ("<color=#ff8800>Removing extra GPM</color>");
            Destroy (gameObject);
        }

        // Keeps the manager alive across scene loads, so every scene reaches the same Instance.
        DontDestroyOnLoad (gameObject);
	}

	public void Start () 
	{
		MyDebug.Log ("singleton starttaa");
        debugMsg = "singleton starttaa";
        // Activate has to run before the other Social calls, so that Social.Active is the
        // PlayGamesPlatform; the casts in ShowScores and SignOut depend on this.
        PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate();
		if(!IsUserAuthenticated() )
		{
			// Stays 0 until ProcessAuthentication reports a successful sign-in.
			PlayerPrefs.SetInt("Registered", 0);
			Social.localUser.Authenticate (ProcessAuthentication);
		}
		else
		{
			PlayerPrefs.SetInt("Registered", 1);
		}
	}
	/// <summary>
	/// Reads only the current Social.localUser state and never starts a sign-in, so every caller
	/// can poll it each frame.
	/// </summary>
	public bool IsUserAuthenticated()
	{
		if (Social.localUser.authenticated)
		{
			return true;
		}
		else
		{
			MyDebug.Log("_User not Authenticated");
			return false;
		}
	}
	//these are for achievements and leaderboards
	public void ShowAchievementUI ()
	{
		if (IsUserAuthenticated()) 
		{
            debugMsg = "ShowAchievementUI";
			Social.ShowAchievementsUI ();
		}
	}
	
	public void ShowLeaderboardUI ()
	{
		if (IsUserAuthenticated()) 
		{
            debugMsg = "ShowLeaderboardUI";
			Social.ShowLeaderboardUI();
		}
	}
	
	/// <summary>
	/// levelcode is used as the leaderboard ID, so that one leaderboard opens directly instead of
	/// the full list.
	/// </summary>
	public void ShowScores (string levelcode)
	{
		if (IsUserAuthenticated ()) 
		{
            debugMsg = "ShowScores on "+levelcode;
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(levelcode);
		}
	}
	
	public void SignIn()
	{
        debugMsg = "Sign in";
        if (IsUserAuthenticated())
        {
			PlayerPrefs.SetInt("Registered", 1);
			return;
        }

		PlayerPrefs.SetInt("Registered", 0);

        // True while the Authenticate callback below has not yet run.
        mWaitingForAuth = true;
        debugMsg = "Authenticating...";
        Social.localUser.Authenticate((bool success) =>
        {
            mWaitingForAuth = false;
            if (success)
            {
				PlayerPrefs.SetInt("Registered", 1);
                debugMsg = "Welcome " + Social.localUser.userName + "\n";

            }
            else
			{
				PlayerPrefs.SetInt("Registered", 0);
                debugMsg = "Authentication failed.";
            }
        });

    }
    public void SignOut()
	{
		debugMsg = "Sign out";
        ((PlayGamesPlatform)Social.Active).SignOut();
		PlayerPrefs.SetInt("Registered", 0);
	}
    /// <summary>
    /// Starts the text with "levelname:", then adds "auth ok" and, inside the LoadScores callback,
    /// one "userID - formattedValue" line per score or "scores fail"; when not signed in it adds
    /// "auth fail".
    /// </summary>
    public string LoadScores(string levelname)
	{
		string myScores = levelname+":\n";
        if (IsUserAuthenticated())
        {
            myScores+= "auth ok\n";
            Social.LoadScores(levelname, scores => {
                if (scores.Length > 0) {
                    foreach (IScore score in scores)
                    {
                        myScores = myScores+score.userID + " - " + score.formattedValue+"\n";
                    }
				}
				else{
					myScores+= "scores fail";
				}
            });
		}
		else
		{
			myScores+= "\nauth fail\n";
		}
        debugMsg = myScores;
		return myScores;
	}
    /// <summary>
    /// Sends nothing when not signed in; the cast to int only affects the debug text.
    /// </summary>
    public void ReportScore(string levelcode, long highscore)
	{
        if (Social.localUser.authenticated)
        {
            debugMsg = "ReportScore " + levelcode + " " + (int) highscore;
            Social.ReportScore(highscore, levelcode, (bool success) =>
            {
                Debug.Log(success ? "Reported score successfully" : "Failed to report score");
                debugMsg = success ? "Reported score successfully" : "Failed to report score";
            });
        }
	}
	/// <summary>
	/// Skips the report when the cached achievements already show it completed; a successful report
	/// reloads the cache so the new completion is picked up.
	/// </summary>
	public void ReportAchievementProgress(string achievementID, float progressCompleted)
	{
        if (Social.localUser.authenticated)
        {
            if (!IsAchievementComplete(achievementID))
            {
                Social.ReportProgress(achievementID, progressCompleted, (bool success) =>
                {
                    if (success)
                    {
                        LoadAchievements();
                        debugMsg = "Reported progress successfully";
                    }
                    else
                        debugMsg = "Failed to report progress";
                });
            }
        }
        else
        {
            debugMsg = "ERROR: user not authenticated";

            Debug.Log ("ERROR: user not authenticated");
        }
	}
    /// <summary>
    /// Returns false until the LoadAchievements callback has filled the cache, so before that every
    /// report is sent.
    /// </summary>
    public bool IsAchievementComplete(string achievementID)
    {
        if (loadedAchievements != null)
        {
            foreach (IAchievement achievement in loadedAchievements)
            {
                if (achievement.id == achievementID && achievement.completed)
                    return true;
            }
        }
        return false;
    }
	public void LoadAchievements()
	{
        debugMsg = "LoadAchievements";
        Social.LoadAchievements(ProcessLoadedAchievements);
    }

	/// <summary>
	/// Replaced with a fresh leaderboard on each authenticated LoadRank call.
	/// </summary>
	public ILeaderboard leaderboardi = Social.CreateLeaderboard();
	public IAchievement achievementti = Social.CreateAchievement ();

	/// <summary>
	/// Key names set by LoadRank and read later by DidLoadLeaderboard.
	/// </summary>
	private string strRankCode = string.Empty;
	private string strPrevRankCode = string.Empty;
	/// <summary>
	/// Results go to PlayerPrefs. "&lt;levelname&gt;_rank" holds display text: "..." when not
	/// signed in, ".." while loading, "." when the load failed. "&lt;levelname&gt;_previousRank"
	/// holds the last rank seen.
	/// </summary>
	public void LoadRank(string levelname)
	{
		// Reset first so an old movement value is not shown while this load runs or when the user
		// is not signed in.
		PlayerPrefs.SetInt("RankMovement", 0);
        debugMsg = "load rank..";
		// For "level1" these become "level1_rank" and "level1_previousRank".
		strRankCode = levelname + "_rank";
		strPrevRankCode = levelname + "_previousRank";
		PlayerPrefs.SetString(strRankCode, "...");
		
		if (IsUserAuthenticated ()) 
		{
			leaderboardi = Social.CreateLeaderboard ();
			leaderboardi.id = levelname;
			// GetInt gives 0 when the key is missing, and DidLoadLeaderboard treats 0 as having no
			// earlier rank.
			previousRank = PlayerPrefs.GetInt(strPrevRankCode);

			PlayerPrefs.SetString(strRankCode, "..");
			// The result arrives later in DidLoadLeaderboard.
			leaderboardi.LoadScores (DidLoadLeaderboard);
		}
	}

	void DidLoadLeaderboard (bool result)
	{
		string strRank = ".";
		// A failed load (no connection, for example) has no local user score to read.
		if (!result)
		{
			PlayerPrefs.SetString(strRankCode, strRank);
			return;
		}

		debugMsg = "Received " + leaderboardi.scores.Length + " scores\nplayer data: " + leaderboardi.localUserScore.formattedValue + " " + leaderboardi.localUserScore.rank;

		int rank = leaderboardi.localUserScore.rank;

		// With no stored earlier rank, or no rank now, movement is reported as 0.
		if(previousRank>0 && rank>0)
		{
			// A positive value means the player moved up: from rank 12 to rank 9 gives 3.
			int movement = previousRank-rank;
			PlayerPrefs.SetInt("RankMovement", movement);
		}
		else
		{
			PlayerPrefs.SetInt("RankMovement", 0);
		}
		// Stored even when the rank is 0, so the next load reports a movement of 0.
		PlayerPrefs.SetInt(strPrevRankCode, rank);
		// A rank of 0 or less is shown as "N/A"; a rank of 7 is shown as "#7".
		if (rank <= 0)
		{
			strRank = "N/A";
		}
		else
		{
			strRank = "#" + rank;
		}
		PlayerPrefs.SetString(strRankCode, strRank);
	}

    private bool mWaitingForAuth = false;
	private int previousRank = 0;
    /// <summary>
    /// Callback for the sign-in started in Start.
    /// </summary>
    void ProcessAuthentication(bool success)
    {
		if (success)
		{
			PlayerPrefs.SetInt("Registered", 1);
		}
		else
		{
			PlayerPrefs.SetInt("Registered", 0);
		}
    }
    /// <summary>
    /// An empty array leaves any earlier cache unchanged and writes an error to "debugAchievements"
    /// instead.
    /// </summary>
    void ProcessLoadedAchievements(IAchievement[] achievements)
    {
        if (achievements.Length == 0) 
        {
            Debug.Log ("Error: no achievements found");
            PlayerPrefs.SetString("debugAchievements", "Error: no achievements found");
        }
        else
        {
            // Get achievements
            loadedAchievements = achievements;
            Debug.Log("Got " + loadedAchievements.Length + " achievements");
            PlayerPrefs.SetString("debugAchievements", loadedAchievements.Length + " achievements");
        }
    }
    #endregion
}
