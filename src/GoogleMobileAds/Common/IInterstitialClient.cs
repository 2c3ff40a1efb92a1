using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Client interface for an interstitial ad.  By default, an interstitial will time out if it
    /// is not displayed within a certain amount of time after loading.  An application
    /// may not re-use an interstitial object to perform another ad request.
    /// </summary>
    public interface IInterstitialClient
    {
        /// <summary>
        /// Called when an ad request has successfully been loaded.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Called when an ad request failed to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Called when an ad is clicked.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Called when the user returned from the app after an ad has been clicked.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Called when the ad click caused the user to leave the application.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Creates an interstitial ad.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Initiates a request to load an ad.  An interstitial auto-dismisses itself once a user has returned
        /// from viewing the ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Returns whether the interstitial ad has loaded.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Shows the interstitial ad on the screen.  This method will do nothing if the ad has
        /// not yet loaded.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial ad.
        /// </summary>
        void DestroyInterstitial();
    }
}
