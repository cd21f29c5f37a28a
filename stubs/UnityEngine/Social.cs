// Stand-in for Unity's Social API and UnityEngine.SocialPlatforms (not the engine): calls go to the platform in Social.Active; before one is set they answer false/empty.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string leaderboardID { get; }
        long value { get; }
        string formattedValue { get; }
        string userID { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
        void ShowAchievementsUI();
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        // No platform until one is activated (PlayGamesPlatform.Activate sets it).
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser
        {
            get { return Active != null ? Active.localUser : NoUser.Instance; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (Active != null) Active.ReportScore(score, board, callback);
            else if (callback != null) callback(false);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (Active != null) Active.ReportProgress(achievementID, progress, callback);
            else if (callback != null) callback(false);
        }

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            if (Active != null) Active.LoadScores(leaderboardID, callback);
            else if (callback != null) callback(new IScore[0]);
        }

        public static void ShowAchievementsUI()
        {
            if (Active != null) Active.ShowAchievementsUI();
        }

        // The user when there is no platform: never signed in.
        private sealed class NoUser : ILocalUser
        {
            public static readonly NoUser Instance = new NoUser();
            /// <summary>
            /// In Unity, Social.Active is not empty by default but falls back to a built-in local
            /// platform, so this always signed-out user exists only in the stub.
            /// </summary>
            public bool authenticated { get { return false; } }
            public void Authenticate(Action<bool> callback)
            {
                if (callback != null) callback(false);
            }
        }
    }
}
