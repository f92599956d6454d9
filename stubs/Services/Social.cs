// Stand-in for the sign-in and leaderboard service (the engine's Social API with the Google Play
// Games plugin): a local player signs in at once; scores and achievements are kept, not sent.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>The player on this device; signing in always succeeds.</summary>
    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();

        /// <summary>What was reported, as "board: score" and "achievement: progress".</summary>
        public static readonly List<string> Reported = new List<string>();
        /// <summary>The screens opened: "leaderboard" and "achievements".</summary>
        public static readonly List<string> Opened = new List<string>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Reported.Add(board + ": " + score);
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Reported.Add(achievementID + ": " + progress);
            callback(true);
        }

        public static void ShowLeaderboardUI() { Open("leaderboard"); }

        public static void ShowAchievementsUI() { Open("achievements"); }

        static void Open(string screen)
        {
            Opened.Add(screen);
            Debug.Log("Social: " + screen + " opened");
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static void Activate() { UnityEngine.Debug.Log("Play Games platform activated"); }
    }
}
