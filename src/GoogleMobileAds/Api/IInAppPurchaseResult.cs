namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Result for in app-purchases. Developers can finish the purchase by calling #finishPurchase then
    /// the purchase activity will be closed.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Finishes the purchase request.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Identifier of the purchase being made.
        /// </summary>
        string ProductId { get; }
    }
}
