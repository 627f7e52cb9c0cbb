// Stand-in for Unity Ads: ready a frame after Initialize; a shown ad finishes on the next frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static bool _ready;

        static Advertisement()
        {
            Engine.Resetting += () => _ready = false;
        }

        public static void Initialize(string gameId)
        {
            NextFrame.Run(() => _ready = true);
        }

        public static bool IsReady()
        {
            return _ready;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads: showing " + placementId);
            NextFrame.Run(() =>
            {
                if (showOptions != null && showOptions.resultCallback != null)
                {
                    // Always Finished here, ready or not; real Unity Ads can also report Skipped
                    // or Failed.
                    showOptions.resultCallback(ShowResult.Finished);
                }
            });
        }
    }
}
