// Stand-in for the sign-in and leaderboard service (GooglePlayGames and UnityEngine.Social): a local
// player who signs in at once; reported scores and achievements are kept here, and the leaderboard and
// achievement screens print what they would show. Nothing leaves the machine.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static bool active;
        public static void Activate() => active = true;
    }
}

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated;
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }

    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
        /// <summary>The best score reported to each leaderboard.</summary>
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        /// <summary>The progress reported for each achievement.</summary>
        public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!localUser.authenticated) { callback(false); return; }
            scores[board] = scores.TryGetValue(board, out long best) ? Math.Max(best, score) : score;
            callback(true);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            if (!localUser.authenticated) { callback(false); return; }
            achievements[achievement] = progress;
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboards:");
            foreach (KeyValuePair<string, long> s in scores) Console.WriteLine("  " + s.Key + " " + s.Value);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("Achievements:");
            foreach (KeyValuePair<string, double> a in achievements) Console.WriteLine("  " + a.Key + " " + a.Value + "%");
        }
    }
}
