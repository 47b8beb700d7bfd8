namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Events an ad client raises, one for each step of an ad's lifecycle from load to leaving the
    /// application.
    /// </summary>
    internal interface IAdListener
    {
        // To be called when an ad is received.
        void FireAdLoaded();

        // To be called when an error has occurred loading the ad.
        void FireAdFailedToLoad(string message);

        // To be called when an ad is opened/presented.
        void FireAdOpened();

        // To be called when an ad is closing.
        void FireAdClosing();

        // To be called when an ad is closed.
        void FireAdClosed();

        // To be called when an ad is leaving the application.
        void FireAdLeftApplication();
    }
}
