namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Handler for in app purchases. If provided to the mobile ads SDK (via {@link MobileAds.initialize},
    /// each ad request received from the Google AdMob servers will have its {@link onInAppPurchaseRequested}
    /// method called. This will be used to determine the state of the in app purchase before the creative is
    /// rendered.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Called when an in app purchase has been requested.
        /// </summary>
        /// <param name="result">The result of the purchase, the developer can call
        ///     {@link InAppPurchaseResult#finishPurchase} to finish the purchase request.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Called before the purchase is started to determine whether the sku can be purchased.
        /// </summary>
        /// <param name="sku">Identifier of the in app purchase the SDK is requesting.</param>
        /// <returns>True if the item can be purchased, false otherwise.</returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// The app's Android public key. It is read-only, so each handler must supply its own.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
