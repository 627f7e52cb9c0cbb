// Stand-in for Google Mobile Ads' banner: loads on the next frame; showing and hiding have no visible effect.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private bool _destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// Neither this event nor OnAdLeavingApplication is ever raised here, so a banner not
        /// destroyed first always loads.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request)
        {
            NextFrame.Run(() =>
            {
                if (!_destroyed && OnAdLoaded != null)
                {
                    OnAdLoaded(this, EventArgs.Empty);
                }
            });
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }

        public void Destroy()
        {
            _destroyed = true;
        }
    }
}
