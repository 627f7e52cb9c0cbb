/*
 * Leaderboards through the engine's Social API: ReportScore posts a score to a board and logs
 * whether it went through; ShowLeaderboardUI opens the leaderboards.
 */
using UnityEngine;

namespace Sydelio
{
    public static class GooglePlayServicesScript
    {
        public static void ReportScore(string board, long score)
        {
            Social.ReportScore(score, board, ok => Debug.Log("ReportScore " + board + " " + score + ": " + ok));
        }

        public static void ShowLeaderboardUI(string board)
        {
            Social.ShowLeaderboardUI();
        }
    }
}
