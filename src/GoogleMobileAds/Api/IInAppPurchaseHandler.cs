namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A delegate type for in-app purchases.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Receives the outcome of each purchase flow. That flow ends only when FinishPurchase is
        /// called on the result.
        /// </summary>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Determines whether an item can be purchased.
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// The public key for purchase verification (Android only). You
        /// should implement this to prevent malicious attacks.
        /// </summary>
        string AndroidPublicKey { get; }
    }

    /// <summary>
    /// The result of an in app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Ends the current purchase flow.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// An unique ID to identify the purchase item.
        /// </summary>
        string ProductId { get; }
    }
}
