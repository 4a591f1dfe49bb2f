namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform hook for SDK setup, keyed by the app id.
    /// </summary>
    public interface IMobileAdsClient
    {
        // The initialize function must called before any other Google Mobile Ads
        // API calls to ensure proper initialization.
        void Initialize(string appId);
    }
}
