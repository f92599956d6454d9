// Stand-in for the Google Mobile Ads SDK: banner and interstitial ads that load at once, with no
// network and no real ads. An interstitial opens when shown and its user closes it a second later.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        /// <summary>The extras it was built with, e.g. npa=1 for non-personalised ads.</summary>
        public readonly Dictionary<string, string> Extras = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.Extras[key] = value;
                return this;
            }

            public AdRequest Build() { return request; }
        }
    }

    public class AdSize
    {
        /// <summary>As wide as the screen; its height follows the screen's height.</summary>
        public static AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;

        public AdRequest Request { get; private set; }
        public bool IsVisible { get; private set; }

        public BannerView(string adUnitId, AdSize size, AdPosition position) { }

        public void LoadAd(AdRequest request)
        {
            Request = request;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show() { IsVisible = true; }
        public void Hide() { IsVisible = false; }

        /// <summary>0 until loaded; then the smart banner's height for the screen's height.</summary>
        public float GetHeightInPixels()
        {
            if (Request == null) return 0;
            return Screen.height <= 400 ? 32 : Screen.height <= 720 ? 50 : 90;
        }
    }

    public class InterstitialAd
    {
        /// <summary>How many interstitials were shown.</summary>
        public static int ShownCount;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad, OnAdOpening, OnAdClosed;

        public AdRequest Request { get; private set; }

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            Request = request;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        /// <summary>Opens the loaded ad; its user closes it a second later.</summary>
        public void Show()
        {
            if (Request == null) return;
            Request = null;
            ShownCount++;
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            Engine.After(1f, () => { if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty); });
        }
    }

    /// <summary>Declared only: the scripts keep a field of this type.</summary>
    public class RewardBasedVideoAd { }
}
