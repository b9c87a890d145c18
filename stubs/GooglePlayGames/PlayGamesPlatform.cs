// Stand-in for the Google Play Games plugin's PlayGamesPlatform: once activated it is Social.Active,
// answering from the same in-memory store as the local platform, and it can sign the player out.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

        /// <summary>The store of the current run (the host's Reset makes a new one).</summary>
        Local local => Social.local;

        /// <summary>Held only; the stand-in logs nothing more when it is set.</summary>
        public static bool DebugLogEnabled { get; set; }

        /// <summary>Makes the platform Social.Active; the player stays as signed in or out as before.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = instance;
            return instance;
        }

        public void SignOut() { local.SignOut(); }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("PlayGamesPlatform: leaderboard UI for " + leaderboardId + " (nothing shown)");
        }

        ILocalUser ISocialPlatform.localUser => local.localUser;
        ILeaderboard ISocialPlatform.CreateLeaderboard() { return local.CreateLeaderboard(); }
        IAchievement ISocialPlatform.CreateAchievement() { return local.CreateAchievement(); }

        void ISocialPlatform.ReportScore(long score, string board, Action<bool> callback)
        {
            local.ReportScore(score, board, callback);
        }

        void ISocialPlatform.ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            local.ReportProgress(achievementID, progress, callback);
        }

        void ISocialPlatform.LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            local.LoadScores(leaderboardID, callback);
        }

        void ISocialPlatform.LoadAchievements(Action<IAchievement[]> callback) { local.LoadAchievements(callback); }
        void ISocialPlatform.ShowLeaderboardUI() { local.ShowLeaderboardUI(); }
        void ISocialPlatform.ShowAchievementsUI() { local.ShowAchievementsUI(); }
    }
}
