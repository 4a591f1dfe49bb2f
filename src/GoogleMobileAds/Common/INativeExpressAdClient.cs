using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform side of a native express ad view. It is placed by an AdPosition anchor or by x, y
    /// coordinates, and is loaded with an AdRequest. It stays cached until ShowNativeExpressAdView,
    /// Hide keeps it for reuse, and the events report its load, open, close and leave steps.
    /// </summary>
    public interface INativeExpressAdClient
    {
        // This event is called when a native express ad is received.
        event EventHandler<EventArgs> OnAdLoaded;

        // This event is called when a native express ad has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // This event is called after a native express ad has been opened. This is the time
        // to pause other activity (e.g. pause animation, playing audio, etc.).
        event EventHandler<EventArgs> OnAdOpening;

        // This event is called when a native express ad is closed and control will return
        // to native express ad.
        event EventHandler<EventArgs> OnAdClosed;

        // This event is called when an ad action will leave the application (e.g.
        // launching the Market to purchase an app, or display a location).
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a native express ad view.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a native express ad view at the specified position.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Loads a new ad.  This will not show the ad; rather, it will
        // cache it for later use.
        void LoadAd(AdRequest request);

        // Shows the ad which is at the top of the on-screen display stack.  This
        // will allow the user to see the new ad.
        void ShowNativeExpressAdView();

        // Hides the ad from view.  Call this to prevent the ad from showing on the
        // top of stacks.
        void HideNativeExpressAdView();

        // Destroys the ad.
        void DestroyNativeExpressAdView();
    }
}
