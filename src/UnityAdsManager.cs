/*
 * Plays Unity Ads rewarded videos. InitAds stores the id, and LoadAds passes it to
 * Advertisement.Initialize, so InitAds must come first. ShowVideo keeps the caller's callback and
 * runs it only on a Finished result, while every result is logged to Firebase Analytics.
 */
using System;
using Firebase.Analytics;
using UnityEngine.Advertisements;

public class UnityAdsManager
{
    private Action _finishCallBack;
    /// <summary>
    /// Set the first time ShowVideo finds no ad ready and never cleared, so initialization is
    /// requested at most once.
    /// </summary>
    private bool _isLoaded;

    private string _adsId;

    public void InitAds(string id)
    {
        _adsId = id;
    }


    public void LoadAds()
    {
        Advertisement.Initialize(_adsId);
    }


    public bool ShowVideo(Action callback)
    {
        if (Advertisement.IsReady())
        {
            _finishCallBack = callback;
            var options = new ShowOptions
            {
                resultCallback = HandleShowResult
            };
            Advertisement.Show("rewardedVideo", options);
            return true;
        }

        // An ad that isn't ready is not queued: the caller gets false and must call ShowVideo
        // again later.
        RequestVideo();
        return false;
    }

    private void HandleShowResult(ShowResult obj)
    {
        switch (obj)
        {
            case ShowResult.Failed:
                FirebaseAnalytics.LogEvent("unity_ads", "show", "failed");
                break;
            case ShowResult.Skipped:
                FirebaseAnalytics.LogEvent("unity_ads", "show", "skipped");
                break;
            case ShowResult.Finished:
                _finishCallBack();
                FirebaseAnalytics.LogEvent("unity_ads", "show", "finished");
                break;
        }
    }

    private void RequestVideo()
    {
        if (_isLoaded == false)
        {
            _isLoaded = true;
            LoadAds();
        }
    }
}
