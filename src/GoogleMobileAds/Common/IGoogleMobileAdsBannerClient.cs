namespace GoogleMobileAds.Common
{
    using UnityEngine;

    using GoogleMobileAds.Api;

    /// <summary>
    /// Banner operations a client provides; CreateBannerView sets up the view that the other calls
    /// act on.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        // Creates a banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad using an ad request that is passed in.
        void LoadAd(AdRequest request);

        // Shows the banner view on the screen.
        void ShowBannerView();

        // Hides the banner view from the screen.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}
