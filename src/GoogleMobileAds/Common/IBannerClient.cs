using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform side of a banner ad. The view is placed either by an AdPosition anchor or by x, y
    /// coordinates. An ad is fetched with an AdRequest and is only cached until ShowBannerView, and
    /// HideBannerView keeps the view for later display.
    /// </summary>
    public interface IBannerClient
    {
        // This event is called when a banner ad is received.
        event EventHandler<EventArgs> OnAdLoaded;

        // This event is called when a banner has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // This event is called after a banner ad has been opened. This is the time
        // to pause other activity (e.g. pause animation, playing audio, etc.).
        event EventHandler<EventArgs> OnAdOpening;

        // This event is called when a banner ad is closed and control will return
        // to banner.
        event EventHandler<EventArgs> OnAdClosed;

        // This event is called when an ad action will leave the application (e.g.
        // launching the Market to purchase an app, or display a location).
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a banner view at the specified position.
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        // Loads a new ad.  This will not show the ad; rather, it will
        // cache it for later use.
        void LoadAd(AdRequest request);

        // Shows the ad which is at the top of the on-screen display stack.  This
        // will allow the user to see the new ad.
        void ShowBannerView();

        // Hides the ad from view.  Call this to prevent the ad from showing on the
        // top of stacks.
        void HideBannerView();

        // Destroys the ad.
        void DestroyBannerView();
    }
}
