// Stand-in for the Unity engine's Social: the static front of the active social platform (sign-in,
// leaderboards, achievements). Until a platform is activated it is the in-memory local platform.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>The in-memory store behind every platform: one local player, scores, achievements.</summary>
        internal static Local local = new Local();

        static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get { return active ?? local; }
            internal set { active = value; }
        }

        internal static void Reset()
        {
            local = new Local();
            active = null;
        }

        public static ILocalUser localUser => Active.localUser;

        public static ILeaderboard CreateLeaderboard() { return Active.CreateLeaderboard(); }

        public static IAchievement CreateAchievement() { return Active.CreateAchievement(); }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            Active.LoadScores(leaderboardID, callback);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }

        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}
