// Stand-in for the Unity engine's Social API with the sign-in service behind it: sign-in
// succeeds, scores are kept in memory and the leaderboard is printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        /// <summary>
        /// Calls back at once with true, whereas Unity's Authenticate reports what the platform
        /// answers, which can be a failure.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            Engine.Print("social: signed in");
            callback(true);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly List<KeyValuePair<string, long>> s_Scores = new List<KeyValuePair<string, long>>();

        static Social() { Engine.OnReset += () => { s_Scores.Clear(); localUser = new SocialPlatforms.LocalUser(); }; }

        public static SocialPlatforms.LocalUser localUser { get; private set; } = new SocialPlatforms.LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            s_Scores.Add(new KeyValuePair<string, long>(board, score));
            Engine.Print(string.Format("social: score {0} reported to {1}", score, board));
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            var best = s_Scores.OrderByDescending(s => s.Value).Select(s => s.Key + " " + s.Value);
            Engine.Print("social: leaderboard [" + string.Join(", ", best) + "]");
        }
    }
}
