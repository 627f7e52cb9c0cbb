// Stand-in for Google Mobile Ads' interstitial: loads on the next frame; a shown ad closes on the next frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private bool _loaded;
        private bool _destroyed;

        public InterstitialAd(string adUnitId)
        {
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request)
        {
            // This stub always loads a frame later and never raises OnAdFailedToLoad; the real SDK
            // loads over the network and can fail.
            NextFrame.Run(() =>
            {
                if (_destroyed)
                {
                    return;
                }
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
            if (!_loaded || _destroyed)
            {
                return;
            }
            _loaded = false;
            Debug.Log("Admob: showing interstitial");
            NextFrame.Run(() =>
            {
                if (OnAdClosed != null)
                {
                    OnAdClosed(this, EventArgs.Empty);
                }
            });
        }

        public void Destroy()
        {
            _destroyed = true;
            _loaded = false;
        }
    }
}
