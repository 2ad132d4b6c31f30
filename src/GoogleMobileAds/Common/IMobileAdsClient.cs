namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This defines the client side interface for a MobileAds proxy object.
    /// There can be different implementations of this interface exposed from the
    /// common codebase such that AdMob classes would be using the correct
    /// implementation at runtime on different platforms without having to
    /// explicitly compile for a given platform.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Perform any initialization logic that needs to be performed before adding
        /// ads to a scene.
        /// </summary>
        void Initialize(string appId);

        /// <summary>
        /// Set the application volume.
        /// </summary>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Set whether all audio is muted.
        /// </summary>
        void SetApplicationMuted(bool muted);
    }
}
