using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform client behind an ad loader. It reports either a load failure or a loaded custom
    /// native template ad through its events.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Registers event handlers for the ad failed to load event.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Registers event handlers for when a CustomNativeTemplateAd is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        
        // Requests a NativeAd.
        void LoadAd(AdRequest request);
    }
}
