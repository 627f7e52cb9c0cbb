// Stand-in for UnityEngine.Social (leaderboards): keeps the reported scores per board and lists them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly Dictionary<string, List<long>> Boards = new Dictionary<string, List<long>>();

        static Social()
        {
            Engine.Resetting += () => Boards.Clear();
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            List<long> scores;
            if (!Boards.TryGetValue(board, out scores))
            {
                scores = new List<long>();
                Boards[board] = scores;
            }
            scores.Add(score);
            if (callback != null)
            {
                // Always reports success here; in Unity the outcome comes from the active social
                // platform.
                callback(true);
            }
        }

        // One line per board, best score first.
        public static void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, List<long>> board in Boards)
            {
                List<long> scores = new List<long>(board.Value);
                scores.Sort((a, b) => b.CompareTo(a));
                Debug.Log("Leaderboard " + board.Key + ": " + string.Join(", ", scores));
            }
        }
    }
}
