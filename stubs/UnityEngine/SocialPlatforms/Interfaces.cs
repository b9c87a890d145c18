// Stand-in for the interfaces of UnityEngine.SocialPlatforms: a social platform, its local user,
// a leaderboard, a score on it and an achievement, with the members the game uses.
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>What Social forwards to: the local platform, or Google Play Games once activated.</summary>
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        ILeaderboard CreateLeaderboard();
        IAchievement CreateAchievement();
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        IScore[] scores { get; }
        IScore localUserScore { get; }
        void LoadScores(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        string formattedValue { get; }
        int rank { get; }
    }

    public interface IAchievement
    {
        string id { get; }
        bool completed { get; }
    }
}
