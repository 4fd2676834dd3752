// Stand-in for the Unity engine (UnityEngine.Application, Screen, Debug, Social): a plain replacement so the game scripts build and run without Unity; not the real engine.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Stand-in's own: set by Quit().</summary>
        public static bool quitRequested;

        /// <summary>GAME_DATA_DIR if set, else $HOME/.racing-game.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (!string.IsNullOrEmpty(dir)) return dir;
                string home = Environment.GetEnvironmentVariable("HOME");
                if (string.IsNullOrEmpty(home)) home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                return Path.Combine(home, ".racing-game");
            }
        }

        public static void Quit()
        {
            Console.WriteLine("[application] quit");
            quitRequested = true;
        }

        public static void OpenURL(string url) => Console.WriteLine("[application] open URL " + url);
    }

    public static class Screen
    {
        public static int width { get; } = 854;
        public static int height { get; } = 480;
    }

    /// <summary>Writes to stderr.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    /// <summary>Unity's social (leaderboard / achievement) API; this stand-in prints what it is asked and answers success.</summary>
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("[leaderboard] score " + score + " sent to " + board);
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI() => Console.WriteLine("[leaderboard] show leaderboards");

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("[leaderboard] achievement " + achievementID + " progress " + progress.ToString(CultureInfo.InvariantCulture));
            callback?.Invoke(true);
        }

        public static void ShowAchievementsUI() => Console.WriteLine("[leaderboard] show achievements");
    }
}
