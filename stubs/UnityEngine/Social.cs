// Stand-in for Unity's Social (UnityEngine): plain engine for running the scripts without Unity.
using System;

namespace UnityEngine
{
    public static class Social
    {
        // No sign-in or leaderboard service here: every report fails.
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (callback != null) callback(false);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (callback != null) callback(false);
        }
    }
}
