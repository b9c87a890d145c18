// Stand-in for the service behind UnityEngine.SocialPlatforms: an in-memory platform with one local
// player. Signing in always succeeds. Every reported score is kept on its board and ranked among the
// board's scores, highest first; the local user's score on a board is the last one reported. A reported
// achievement is kept as completed. Callbacks are answered at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// An in-memory social platform in which Local owns the user, a list of raw scores per board
    /// and the ids of reported achievements. Both LoadScores and Leaderboard.LoadScores rank a
    /// board's list through Ranked. Until Authenticate has been called, reports change nothing and
    /// answer false, and loads give empty results; SignOut brings back that state. ReportProgress
    /// never reads its progress value, and every score carries the one local user id.
    /// </summary>
    internal sealed class Local : ISocialPlatform
    {
        readonly LocalUser user = new LocalUser();

        internal string userID => user.id;
        // Per board, the scores in the order reported.
        readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();
        readonly List<string> achievements = new List<string>();

        public ILocalUser localUser => user;

        public ILeaderboard CreateLeaderboard() { return new Leaderboard(this); }

        public IAchievement CreateAchievement() { return new Achievement("", false); }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                if (!boards.TryGetValue(board, out List<long> kept))
                {
                    kept = new List<long>();
                    boards[board] = kept;
                }
                kept.Add(score);
            }
            callback?.Invoke(user.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated && !achievements.Contains(achievementID))
            {
                achievements.Add(achievementID);
            }
            callback?.Invoke(user.authenticated);
        }

        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            IScore[] scores = user.authenticated ? Ranked(leaderboardID, out Score _) : new IScore[0];
            callback?.Invoke(scores);
        }

        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            IAchievement[] loaded = user.authenticated
                ? achievements.Select(id => (IAchievement)new Achievement(id, true)).ToArray()
                : new IAchievement[0];
            callback?.Invoke(loaded);
        }

        public void ShowLeaderboardUI() { Debug.Log("Social: leaderboards UI (nothing shown)"); }

        public void ShowAchievementsUI() { Debug.Log("Social: achievements UI (nothing shown)"); }

        internal void SignOut() { user.authenticated = false; }

        /// <summary>
        /// The board's scores in rank order, highest first, equal values in the order reported; mine is
        /// the last one reported, or a score of rank 0 when there is none.
        /// </summary>
        internal IScore[] Ranked(string board, out Score mine)
        {
            mine = new Score(userID, 0, 0);
            if (board == null || !boards.TryGetValue(board, out List<long> kept))
            {
                return new IScore[0];
            }
            List<int> order = Enumerable.Range(0, kept.Count).OrderByDescending(i => kept[i]).ToList();
            var ranked = new IScore[kept.Count];
            for (int r = 0; r < order.Count; r++)
            {
                var score = new Score(userID, kept[order[r]], r + 1);
                ranked[r] = score;
                if (order[r] == kept.Count - 1) mine = score;
            }
            return ranked;
        }
    }

    internal sealed class LocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }
        public string userName => "Player";
        internal string id => "local";

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback?.Invoke(true);
        }
    }

    internal sealed class Leaderboard : ILeaderboard
    {
        readonly Local platform;

        internal Leaderboard(Local platform)
        {
            this.platform = platform;
            localUserScore = new Score(platform.userID, 0, 0);
        }

        public string id { get; set; }
        public IScore[] scores { get; private set; } = new IScore[0];
        public IScore localUserScore { get; private set; }

        public void LoadScores(Action<bool> callback)
        {
            bool signedIn = platform.localUser.authenticated;
            if (signedIn)
            {
                scores = platform.Ranked(id, out Score mine);
                localUserScore = mine;
            }
            callback?.Invoke(signedIn);
        }
    }

    internal sealed class Score : IScore
    {
        readonly long value;

        internal Score(string userID, long value, int rank)
        {
            this.userID = userID;
            this.value = value;
            this.rank = rank;
        }

        public string userID { get; }
        public string formattedValue => value.ToString(CultureInfo.InvariantCulture);
        public int rank { get; }
    }

    internal sealed class Achievement : IAchievement
    {
        internal Achievement(string id, bool completed)
        {
            this.id = id;
            this.completed = completed;
        }

        public string id { get; }
        public bool completed { get; }
    }
}
