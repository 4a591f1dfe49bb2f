using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform side of a full-screen interstitial. It is created for one ad unit id, loaded with
    /// an AdRequest, and reports its lifecycle through the load, open, close and leave events.
    /// </summary>
    public interface IInterstitialClient
    {
        // This event is called when an interstitial ad is received.
        event EventHandler<EventArgs> OnAdLoaded;

        // This event is called when an interstitial ad failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // This event is called after an interstitial ad is opened. This is the time
        // to pause other activity (e.g. pause animation, playing audio, etc.).
        event EventHandler<EventArgs> OnAdOpening;

        // This event is called when an interstitial ad returns to application.
        event EventHandler<EventArgs> OnAdClosed;

        // This event is called when an ad action will leave the application (e.g.
        // launching the Market to purchase an app, or display a web site).
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates an instance of InterstitialAd.
        void CreateInterstitialAd(string adUnitId);

        // Loads a new interstitial ad.  This will not show the ad; rather, it will
        // buffer the ad for later use.
        void LoadAd(AdRequest request);

        // Checks to see if the ad has loaded and is ready to be displayed.
        bool IsLoaded();

        /// <summary>
        /// Displays the buffered ad. IsLoaded reports whether one is ready.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Releases the ad made by CreateInterstitialAd.
        /// </summary>
        void DestroyInterstitial();
    }
}
