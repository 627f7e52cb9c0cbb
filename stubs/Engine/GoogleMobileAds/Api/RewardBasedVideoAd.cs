// Stand-in for Google Mobile Ads' rewarded video: loads on the next frame; a shown video rewards, then closes, on the next frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd _instance;
        private bool _loaded;

        static RewardBasedVideoAd()
        {
            Engine.Resetting += () => _instance = null;
        }

        private RewardBasedVideoAd()
        {
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RewardBasedVideoAd();
                }
                return _instance;
            }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            NextFrame.Run(() =>
            {
                _loaded = true;
                if (OnAdLoaded != null)
                {
                    OnAdLoaded(this, EventArgs.Empty);
                }
            });
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        public void Show()
        {
            if (!_loaded)
            {
                return;
            }
            _loaded = false;
            Debug.Log("Admob: showing rewarded video");
            // Here every shown video counts as watched: a frame later OnAdRewarded gets a new
            // Reward, then OnAdClosed; the real SDK rewards only a completed view.
            NextFrame.Run(() =>
            {
                if (OnAdRewarded != null)
                {
                    OnAdRewarded(this, new Reward());
                }
                if (OnAdClosed != null)
                {
                    OnAdClosed(this, EventArgs.Empty);
                }
            });
        }
    }
}
