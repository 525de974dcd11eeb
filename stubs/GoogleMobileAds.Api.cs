// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), with no ad network behind it. A load
// succeeds while the device is online and fails with a message offline; its result arrives on the
// next frame, as an SDK's callback would. Showing a loaded ad prints it and raises its events at
// once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine("[ads] initialized " + appId);

        public static void SetiOSAppPauseOnBackground(bool pause) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static AdSize Banner = new AdSize(), IABBanner = new AdSize(), Leaderboard = new AdSize(),
            MediumRectangle = new AdSize(), SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>What every ad format shares: loading, its events, showing and destroying.</summary>
    public abstract class Ad
    {
        protected string kind, adUnitId;
        bool loaded, destroyed;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected void Load()
        {
            bool online = Application.internetReachability != NetworkReachability.NotReachable;
            Engine.Post(() =>
            {
                if (destroyed) return;
                loaded = online;
                Console.WriteLine("[ads] " + kind + " " + adUnitId + (online ? " loaded" : " failed to load: no network"));
                if (online) OnAdLoaded?.Invoke(this, EventArgs.Empty);
                else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No network connection" });
            });
        }

        public bool IsLoaded() => loaded;

        public void Destroy() => destroyed = true;

        /// <summary>Shows the ad if one is loaded, as the SDK does; else nothing happens.</summary>
        protected bool Open()
        {
            if (!loaded) return false;
            loaded = false;
            Console.WriteLine("[ads] " + kind + " " + adUnitId + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            return true;
        }

        protected void Close() => OnAdClosed?.Invoke(this, EventArgs.Empty);
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            kind = "banner";
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => Load();

        public void SetPosition(AdPosition adPosition) { }

        public void SetPosition(int x, int y) { }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
            kind = "interstitial";
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => Load();

        public void Show()
        {
            if (Open()) Close();
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        /// <summary>For a test: the player closes the next videos before the reward.</summary>
        public static bool PlayerClosesEarly;

        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() => kind = "rewarded video";

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        public void Show()
        {
            if (!Open()) return;
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (PlayerClosesEarly) Console.WriteLine("[ads] rewarded video closed early");
            else OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            Close();
        }
    }
}
