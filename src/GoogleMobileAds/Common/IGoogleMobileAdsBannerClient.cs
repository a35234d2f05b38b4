using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    #region Interfaces

    /// <summary>
    /// Interface for native ad lifecycle events.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an ad request has successfully loaded an ad.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed to load an ad.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when an ad is clicked.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called just before the ad is about to close.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when the user is about to return to the application after
        /// clicking on an ad.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when the user click an ad that will launch another
        /// application (such as the App Store), backgrounding the current
        /// application.
        /// </summary>
        void FireAdLeftApplication();
    }

    /// <summary>
    /// Interface for the banner client.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient 
    {
        /// <summary>
        /// Creates the banner view.
        /// </summary>
        /// <param name="adUnitId">Ad UnitId of the ad request.</param>
        /// <param name="adSize">Ad Size of the ad request.</param>
        /// <param name="position">The position at which the ad should appear in
        /// the view.
        /// Position needs to be a standard AdPosition to be sent to GADBannerView.
        /// </param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads an ad.
        /// </summary>
        /// <param name="request">The ad request info (targeting criteria, etc)</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the ad.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the ad.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view.
        /// </summary>
        void DestroyBannerView();
    }
    #endregion
}
