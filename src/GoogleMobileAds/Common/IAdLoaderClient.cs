using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // An ad loader that can be used to load native ads.
    //
    // This class is contains listener registration methods for native ad events.
    public interface IAdLoaderClient
    {
        // Called when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Called when a CustomNativeTemplateAd has been received.
        event EventHandler<CustomNativeEventArgs>
          OnCustomNativeTemplateAdLoaded;

        // Makes an ad request with the specified request configuration.
        void LoadAd(AdRequest request);
    }
}
