// Stand-in for the Google Mobile Ads SDK types the game's ad wrappers use. No network: a load succeeds
// and raises the loaded event; showing prints that an ad plays and raises the events of an ad
// watched to the end and closed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        // A load always succeeds here, so OnAdFailedToLoad and OnAdLeavingApplication are never raised.
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } }
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication { add { } remove { } }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("[ad] rewarded video plays to the end");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// The ad unit id is ignored in this stub, while the real SDK uses it to request ads from
        /// that unit.
        /// </summary>
        public InterstitialAd(string adUnitId) { }

        /// <summary>
        /// Loading in this stub is immediate and never fails, so IsLoaded is true right after
        /// LoadAd; in the real SDK the load finishes later over the network, and IsLoaded stays
        /// false until then.
        /// </summary>
        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("[ad] interstitial plays");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("banner");
        public static readonly AdSize MediumRectangle = new AdSize("rectangle banner");
        internal readonly string name;
        AdSize(string name) { this.name = name; }
    }

    /// <summary>Prints when the banner's visibility changes.</summary>
    public class BannerView
    {
        readonly AdSize size;
        readonly AdPosition position;
        bool shown;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.size = size; this.position = position; }

        public void LoadAd(AdRequest request) => Set(true);
        public void Show() => Set(true);
        public void Hide() => Set(false);

        void Set(bool value)
        {
            if (shown == value) return;
            shown = value;
            Debug.Log($"[ad] {size.name} ({position}) {(value ? "shown" : "hidden")}");
        }
    }
}
