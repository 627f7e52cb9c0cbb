/*
 * The game's ads front. It creates the Admob and Unity Ads back-ends with the ad ids set on it,
 * starts them, and hands the calls on: ShowFull shows an Admob interstitial (its callback runs
 * with or without an ad), ShowVideo shows an Admob rewarded video and falls back to Unity Ads
 * when Admob has none ready. CoutGameoverAndVictory counts game ends between interstitials.
 */
using System;
using UnityEngine;

public class API : MonoBehaviour
{
    public static API Instance;

    /// <summary>
    /// Game overs and victories since the last interstitial; GameOver and Victory show one every
    /// sixth time.
    /// </summary>
    public static int CoutGameoverAndVictory;

    [SerializeField] private string AdmobAppId = "app-id";
    [SerializeField] private string AdmobBannerId = "banner-id";
    [SerializeField] private string AdmobFullId = "full-id";
    [SerializeField] private string AdmobVideoId = "video-id";
    [SerializeField] private string UnityAdsId = "unity-ads-id";

    private AdmobManager _admob;
    private UnityAdsManager _unityAds;

    void Awake()
    {
        Instance = this;
        _admob = new AdmobManager();
        _admob.InitAds(AdmobAppId, AdmobBannerId, AdmobFullId, AdmobVideoId);
        _admob.LoadAds(true);
        _unityAds = new UnityAdsManager();
        _unityAds.InitAds(UnityAdsId);
        _unityAds.LoadAds();
    }

    public void ShowFull(Action callback)
    {
        _admob.ShowFull(callback);
    }

    public void ShowVideo(Action callback)
    {
        if (!_admob.ShowVideo(callback))
        {
            _unityAds.ShowVideo(callback);
        }
    }
}
