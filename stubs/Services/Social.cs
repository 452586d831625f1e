// Stand-in for the sign-in and leaderboard service behind UnityEngine.Social (Play Games): a local player, scores and achievement progress kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    /// <summary>Local service: signs in a local player, keeps the best score per board and achievement progress, answers true.</summary>
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Console.WriteLine("Social: signed in local player");
                callback?.Invoke(true);
            }
        }

        static readonly LocalUser user = new LocalUser();
        static readonly Dictionary<string, long> best = new Dictionary<string, long>();
        static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static ILocalUser localUser { get { return user; } }

        /// <summary>Keeps the higher of this score and the board's best.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!best.TryGetValue(board, out long old) || score > old) best[board] = score;
            Console.WriteLine("Social: score " + score + " reported to " + board + " (best " + best[board] + ")");
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Social.progress[achievementID] = progress;
            Console.WriteLine("Social: achievement " + achievementID + " at " + progress + "%");
            callback?.Invoke(true);
        }

        /// <summary>Prints every board kept, with the local player's best.</summary>
        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Social: leaderboards" + (best.Count == 0 ? " (none yet)" : ""));
            foreach (var board in best) Console.WriteLine("  " + board.Key + ": local " + board.Value);
        }
    }
}
