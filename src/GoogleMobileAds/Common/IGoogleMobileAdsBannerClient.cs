using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines a Google mobile ads banner client.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {

        /// <summary>
        /// Creates a banner with the specified width, height, and position.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads an ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the banner ad, which is initially hidden.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner ad.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banners and releases all unmanaged resources.
        /// </summary>
        void DestroyBannerView();
    }
}
