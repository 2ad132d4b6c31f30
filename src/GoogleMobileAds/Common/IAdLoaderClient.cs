using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This defines the client side interface for an AdLoader proxy object.
    /// There can be different implementations of this interface exposed from the
    /// common codebase such that AdMob classes would be using the correct
    /// implementation at runtime on different platforms without having to
    /// explicitly compile for a given platform.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Loads an ad.
        void LoadAd(AdRequest request);

        // Event fired when a custom native template ad is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Event fired when custom native template ad could not be loaded
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    }
}
