// Stand-in for the Google Play Games plug-in: a sign-in service, not rebuilt; a local player signs in, scores, achievement progress and events are kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public interface IEventsClient
    {
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;

        private static PlayGamesPlatform instance;
        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Log("activated");
            return Instance;
        }

        private readonly LocalPlayer player = new LocalPlayer();
        private readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
        private readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        private readonly EventsClient events = new EventsClient();

        public ILocalUser localUser { get { return player; } }
        public IEventsClient Events { get { return events; } }

        // Reports need a signed-in player, as the service does; otherwise they answer false.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = player.authenticated;
            if (ok)
            {
                if (!scores.TryGetValue(board, out List<long> list))
                {
                    scores[board] = list = new List<long>();
                }
                list.Add(score);
                Log("score " + score + " posted to " + board);
            }
            if (callback != null) callback(ok);
        }

        // 100 unlocks, 0 reveals; progress never goes down.
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = player.authenticated;
            if (ok)
            {
                achievements.TryGetValue(achievementID, out double old);
                achievements[achievementID] = Math.Max(old, progress);
                Log("achievement " + achievementID + " at " + achievements[achievementID].ToString(CultureInfo.InvariantCulture));
            }
            if (callback != null) callback(ok);
        }

        // What was reported to that leaderboard, best first; empty when not signed in.
        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            IScore[] result = new IScore[0];
            if (player.authenticated && scores.TryGetValue(leaderboardID, out List<long> list))
            {
                // Every score reported here comes back, duplicates included, all credited to the
                // one local player; the plugin loads the board's scores from the service.
                result = list.OrderByDescending(v => v)
                    .Select(v => (IScore)new Score(leaderboardID, v, player.id)).ToArray();
            }
            if (callback != null) callback(result);
        }

        /// <summary>
        /// Only logs, and only when DebugLogEnabled is set; the plugin opens its native
        /// achievements screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Log("showing achievements (" + achievements.Count(a => a.Value >= 100) + " unlocked)");
        }

        /// <summary>
        /// Both leaderboard overloads only log here, while the plugin opens its native leaderboard
        /// screen.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            Log("showing leaderboards");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Log("showing leaderboard " + leaderboardId);
        }

        private static void Log(string message)
        {
            if (DebugLogEnabled) Debug.Log("[Play Games] " + message);
        }

        private sealed class LocalPlayer : ILocalUser
        {
            public readonly string id = "local_player";
            public bool authenticated { get; private set; }
            /// <summary>
            /// Sign-in always succeeds at once, with no prompt; the plugin's sign-in goes through
            /// the Play Games service and can report false.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Log("signed in as " + id);
                if (callback != null) callback(true);
            }
        }

        private sealed class Score : IScore
        {
            public Score(string board, long v, string user)
            {
                leaderboardID = board;
                value = v;
                userID = user;
            }
            public string leaderboardID { get; }
            public long value { get; }
            public string userID { get; }
            public string formattedValue { get { return value.ToString(CultureInfo.InvariantCulture); } }
        }

        private sealed class EventsClient : IEventsClient
        {
            private readonly Dictionary<string, ulong> counts = new Dictionary<string, ulong>();
            public void IncrementEvent(string eventId, uint stepsToIncrement)
            {
                counts.TryGetValue(eventId, out ulong n);
                counts[eventId] = n + stepsToIncrement;
                Log("event " + eventId + " = " + counts[eventId]);
            }
        }
    }
}
