namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The native ad types that are used by the Mobile Ads SDK.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A native ad type that enables pub to publish native ads.
        /// </summary>
        CustomTemplate,
    }
}
