using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines a listener for delegating in-app purchase handling methods from the native SDK to
    /// a concrete IInAppPurchaseHandler with a platform-agnostic representation of the types in
    /// between.
    /// </summary>
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// Platform-agnostic entry points matching the handler's OnInAppPurchaseFinished and
        /// IsValidPurchase.
        /// </summary>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool FireIsValidPurchase(string sku);
    }
}
