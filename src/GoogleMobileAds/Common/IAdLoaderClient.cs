namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Loading reports back through these two events; LoadAd itself returns nothing.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Occurs when a custom native ad is received.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Occurs when an ad loader fails to load an ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Loads an ad using the AdRequest given.
        void LoadAd(AdRequest request);
    }
}
