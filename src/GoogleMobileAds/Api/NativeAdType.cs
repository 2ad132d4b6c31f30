namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a type of native ad format.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// As the only member, CustomTemplate is 0 and the default value.
        /// </summary>
        CustomTemplate,
    }
}
