// Stand-in for Google Play Games (GooglePlayGames), a sign-in service that is not rebuilt: it signs
// in at once, keeps the scores and achievement progress reported, and prints one line a call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        bool authenticated;

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        public static PlayGamesPlatform Activate()
        {
            Debug.Log("Play Games: activated");
            return Instance;
        }

        public bool IsAuthenticated() { return authenticated; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Play Games: signed in");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // This stub keeps the last score reported for each board and replaces any earlier one,
            // whereas a Play Games leaderboard keeps a player's best score.
            scores[board] = score;
            Debug.Log("Play Games: score " + score + " reported to " + board);
            callback(true);
        }

        public void ReportProgress(string achievement, double percent, Action<bool> callback)
        {
            progress[achievement] = percent;
            Debug.Log("Play Games: " + achievement + " at " + percent + "%");
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Play Games leaderboards: " + string.Join(", ", scores.Select(p => p.Key + " " + p.Value)));
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Play Games achievements: " + string.Join(", ", progress.Select(p => p.Key + " " + p.Value + "%")));
        }
    }
}
