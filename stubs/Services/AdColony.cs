// Stand-in for the AdColony SDK: rewarded videos of the configured zones that load at once and,
// once shown, play for two seconds to their end, grant their zone's reward and close, unless their
// user closes them before. No network and no real ads.
using System;
using UnityEngine;

namespace AdColony
{
    public enum AdOrientationType { AdColonyOrientationAll }

    public class AdOptions
    {
        public bool ShowPrePopup, ShowPostPopup;
    }

    public class AppOptions
    {
        public string UserId, GdprConsentString;
        public AdOrientationType AdOrientation;
        public bool GdprRequired;
    }

    public class InterstitialAd
    {
        public readonly string ZoneId;

        public InterstitialAd(string zoneId) { ZoneId = zoneId; }
    }

    public static class Ads
    {
        /// <summary>What the last Configure was given.</summary>
        public static string AppId;
        public static AppOptions Options;
        public static string[] ZoneIds;
        /// <summary>How many videos were shown.</summary>
        public static int ShownCount;

        public static event Action<InterstitialAd> OnRequestInterstitial;
        /// <summary>zone, success, reward name, reward amount.</summary>
        public static event Action<string, bool, string, int> OnRewardGranted;
        public static event Action<InterstitialAd> OnClosed;

        static InterstitialAd playing;

        public static void Configure(string appId, AppOptions options, string[] zoneIds)
        {
            AppId = appId;
            Options = options;
            ZoneIds = zoneIds;
        }

        /// <summary>Nothing loads before Configure, nor for a zone it was not given.</summary>
        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
        {
            if (ZoneIds != null && Array.IndexOf(ZoneIds, zoneId) >= 0 && OnRequestInterstitial != null) OnRequestInterstitial(new InterstitialAd(zoneId));
        }

        public static void ShowAd(InterstitialAd ad)
        {
            ShownCount++;
            playing = ad;
            Engine.After(2f, () =>
            {
                if (playing != ad) return;
                if (OnRewardGranted != null) OnRewardGranted(ad.ZoneId, true, "Hearts", 2);
                CloseAd();
            });
        }

        /// <summary>The user closes the video that plays; before its end it grants nothing.</summary>
        public static void CloseAd()
        {
            InterstitialAd ad = playing;
            playing = null;
            if (ad != null && OnClosed != null) OnClosed(ad);
        }
    }
}
