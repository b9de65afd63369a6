// Stand-in for the mobile ad SDK's GoogleMobileAds.Api types. No advert is fetched or shown: a load
// succeeds at once, a shown advert is used up until loaded again, and a rewarded video that is shown
// has been watched to the end and raises OnAdRewarded. Initialisation, loads and shows are printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => StandIn.Print("[Ads] MobileAds.Initialize " + appId);
    }

    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            StandIn.Print("[Ads] interstitial loaded " + adUnitId);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            StandIn.Print("[Ads] interstitial shown " + adUnitId);
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        string adUnitId;
        bool loaded;

        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();

        static RewardBasedVideoAd() { StandIn.Resetting += () => instance = null; }
        RewardBasedVideoAd() { }

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = true;
            StandIn.Print("[Ads] rewarded video loaded " + adUnitId);
        }

        public bool IsLoaded() => loaded;

        /// <summary>Watched to the end: the reward is raised.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            StandIn.Print("[Ads] rewarded video shown " + adUnitId);
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
