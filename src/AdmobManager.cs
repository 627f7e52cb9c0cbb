/*
 * Wraps Google Mobile Ads for the game. InitAds stores the app and ad unit ids. LoadAds then
 * initializes the SDK, wires the rewarded video events (loading the first video when asked to
 * preload it) and starts the first interstitial request.
 * ShowFull and ShowVideo show an ad only when it has loaded, keeping the caller's callback in a
 * field that the close or reward handler runs later; otherwise a new load is started. Each
 * full-screen ad is requested again after it closes, and two flags stop a second load from
 * starting while one is in flight. Ad events are logged to Firebase Analytics under the
 * "admob_ads" event name.
 */
using System;
using GoogleMobileAds.Api;
using DG.Tweening;

public class AdmobManager
{
    private string _bannerId;            //bannerid
    private string _interstitialId;      //fullid
    private string _videoId;             //videoId
    private string _appId;               //appid

    private BannerView _banner;                 //横幅对象
    private InterstitialAd _interstitial;       //插屏对象
    private RewardBasedVideoAd _video;          //激励视频广告对象

    private Action _interstitialClosedCallback; //插屏广告关闭回调
    private Action _videoCompleteCallback;      //视频广告完成回调

    /// <summary>
    /// Set when an interstitial load starts and cleared by its loaded or failed handler; while it
    /// is true, RequestFull returns at once, so repeated calls do not destroy a pending ad.
    /// </summary>
    private bool _isInterstitialRequesting;     //插屏广告是否正在请求中
    /// <summary>
    /// Same guard for RequestVideo, cleared by the video's loaded or failed handler.
    /// </summary>
    private bool _isVideoRequesting;            //视频广告是否正在请求中


    /// <summary>
    /// 初始化AD申请
    /// </summary>
    /// <param name="appId">应用ID</param>
    /// <param name="bannerId">横幅广告ID</param>
    /// <param name="fullId">插屏广告ID</param>
    /// <param name="videoId">激励视频广告ID</param>
    public void InitAds(string appId, string bannerId, string fullId, string videoId)
    {
        // Only stores the ids; nothing loads until LoadAds runs, so InitAds has to be called
        // first.
        _appId = appId;
        _bannerId = bannerId;
        _interstitialId = fullId;
        _videoId = videoId;
        UnityEngine.Debug.Log("init admob");


    }

    /// <summary>
    /// 加载广告AD
    /// </summary>
    /// <param name="preloadVideoAds">是否预加载激励广告视频</param>
    public void LoadAds(bool preloadVideoAds)
    {
        // An empty app id skips SDK initialization, but the ad requests below are still sent.
        if (!string.IsNullOrEmpty(_appId))
        {
            MobileAds.Initialize(_appId);
        }

        //激励视频注册回调函数
        _video = RewardBasedVideoAd.Instance;
        // Video handlers are attached only when a video id is set; the first video load is started
        // here when preloadVideoAds is true, else by ShowVideo's retry branch or after a close.
        if (!string.IsNullOrEmpty(_videoId))
        {
            _video.OnAdLoaded += (sender, args) =>
            {
                _isVideoRequesting = false;
                Firebase.Analytics.FirebaseAnalytics.LogEvent("admob_ads", "video", "loaded");
                UnityEngine.Debug.Log("admob video loaded");
            };
            _video.OnAdFailedToLoad += (sender, args) =>
            {
                _isVideoRequesting = false;
                Firebase.Analytics.FirebaseAnalytics.LogEvent("admob_ads", "video", "failed");
            };
            // Runs the callback stored by ShowVideo once the reward is earned; the field is not
            // cleared, so it stays until the next successful ShowVideo replaces it.
            _video.OnAdRewarded += (sender, reward) =>
            {
                //奖励视频观看完成
                if (_videoCompleteCallback != null)
                {
                    _videoCompleteCallback();
                }
                Firebase.Analytics.FirebaseAnalytics.LogEvent("admob_ads", "video", "reward");
                UnityEngine.Debug.Log("admob video rewarded");

            };
            _video.OnAdLeavingApplication += (sender, args) =>
            {
                //用户点击了广告条并离开应用程序
                Firebase.Analytics.FirebaseAnalytics.LogEvent("admob_ads", "video", "leaving");
                UnityEngine.Debug.Log("admob video leaving");

            };
            // Closing a shown video starts the next load, so a later ShowVideo can find a video
            // ready.
            _video.OnAdClosed += (sender, args) =>
            {
                //展示Video后关闭、开始下次视频请求
                RequestVideo();
            };
            if (preloadVideoAds)
            {
                RequestVideo();
            }
        }

        //插屏广告
        RequestFull();

    }

    /// <summary>
    /// 展示横幅
    /// </summary>
    public void ShowBanner()
    {
        // The banner is requested on the first show; nothing else requests it.
        if (_banner == null)
        {
            RequestBanner();
        }
        _banner.Show();
    }

    /// <summary>
    /// 隐藏横幅
    /// </summary>
    public void HideBanner()
    {
        if (_banner != null)
        {
            _banner.Hide();
        }
    }


    /// <summary>
    /// 展示插屏广告
    /// </summary>
    /// <param name="callback">插屏关闭回调</param>
    public void ShowFull(Action callback)
    {
        // With no interstitial ready, the callback runs at once so the caller's flow goes on
        // without an ad, and a reload is attempted; RequestFull ignores it if a load is already
        // pending.
        if (_interstitial.IsLoaded())
        {
            // Kept for the OnAdClosed handler built in RequestFull, which runs it after the ad is
            // dismissed.
            _interstitialClosedCallback = callback;
            _interstitial.Show();
        }
        else
        {
            if (callback != null)
            {
                callback();
            }
            RequestFull();
        }
    }

    /// <summary>
    /// 展示激励视频广告
    /// </summary>
    /// <param name="callback">视频完成回调</param>
    /// <returns>true:loaded false:未loaded</returns>
    public bool ShowVideo(Action callback)
    {
        UnityEngine.Debug.Log("showVideo:" + _video);
        UnityEngine.Debug.Log("Loaded:" + _video.IsLoaded());
        // Returns true only when the video is shown; on false the callback is dropped and never
        // runs, and a load starts for the next attempt.
        if (_video.IsLoaded())
        {
            _videoCompleteCallback = callback;
            _video.Show();
            return true;
        }
        else
        {
            RequestVideo();
            return false;
        }
    }


    /// <summary>
    /// 申请横幅广告
    /// </summary>
    private void RequestBanner()
    {
        // Only one banner view is kept; the old one is destroyed before the new one replaces it.
        if (_banner != null)
        {
            _banner.Destroy();
        }

        _banner = new BannerView(_bannerId, AdSize.Banner, AdPosition.Bottom);
        _banner.OnAdLoaded += (sender, args) =>
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("admob_ads", "banner", "successed");
            UnityEngine.Debug.Log("admob banner loaded");
        };
        _banner.OnAdFailedToLoad += (sender, args) =>
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("admob_ads", "banner", "failed");
            UnityEngine.Debug.Log("admob banner failed");
        };
        _banner.OnAdLeavingApplication += (sender, args) =>
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("admob_ads", "banner", "leaving");
            UnityEngine.Debug.Log("admob banner leaving");
        };
        _banner.LoadAd(GetRequest());
    }

    /// <summary>
    /// 申请插屏广告
    /// </summary>
    private void RequestFull()
    {
        if (_isInterstitialRequesting)
        {
            return;
        }
        _isInterstitialRequesting = true;
        // A new interstitial object is built for every load, and the previous one is destroyed
        // first.
        if (_interstitial != null)
        {
            _interstitial.Destroy();
        }

        _interstitial = new InterstitialAd(_interstitialId);
        _interstitial.OnAdLoaded += (sender, args) =>
        {
            _isInterstitialRequesting = false;
            Firebase.Analytics.FirebaseAnalytics.LogEvent("admob_ads", "interstitial", "loaded");
            UnityEngine.Debug.Log("admob full loaded");
        };
        _interstitial.OnAdFailedToLoad += (sender, args) =>
        {
            _isInterstitialRequesting = false;
            Firebase.Analytics.FirebaseAnalytics.LogEvent("admob_ads", "interstitial", "failed");
            UnityEngine.Debug.Log("admob full failde");
        };
        _interstitial.OnAdLeavingApplication += (sender, args) =>
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("admob_ads", "interstitial", "leaving");
            UnityEngine.Debug.Log("admob full leaving");
        };
        // After a close, the stored callback runs first and then a replacement is loaded; the flag
        // was already cleared on load, so this request goes ahead.
        _interstitial.OnAdClosed += (sender, args) =>
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("admob_ads", "interstitial", "closed");
            UnityEngine.Debug.Log("admob full closed");
            if (_interstitialClosedCallback != null)
            {
                _interstitialClosedCallback();
            }
            RequestFull();
        };
        _interstitial.LoadAd(GetRequest());
    }

    /// <summary>
    /// 申请激励视频广告
    /// </summary>
    void RequestVideo()
    {
        if (_isVideoRequesting)
        {
            return;
        }
        _isVideoRequesting = true;
        // Unlike the interstitial, the shared video object is reused and only reloaded with the
        // unit id.
        _video.LoadAd(GetRequest(), _videoId);
    }

    /// <summary>
    /// 获得广告请求
    /// </summary>
    /// <returns></returns>
    AdRequest GetRequest()
    {
        // Every ad request is a default one with no extra options set.
        return new AdRequest.Builder().Build();
    }
}
