using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;
    using GoogleMobileAds.Api;

    // Contains the native asset content and methods to interact with the ads SDK.
    //
    // This class is a wrapper for native custom template ad formats.
    public interface ICustomNativeTemplateClient
    {
        // Get the ID of the native custom template ad format that was configured in Google AdMob.
        string GetTemplateId();

        // Gets the byte representation of the image for the corresponding key.
        byte[] GetImageByteArray(string key);

        // Gets a list with the names of all available assets for this ad
        List<string> GetAvailableAssetNames();

        // Retrieves the string data associated with the given key.
        string GetText(string key);

        // Registers a click for the native asset corresponding to asset_name.
        void PerformClick(string assetName);

        // Records an impression and triggers all impression-tracking URLs. Call this only once per native ad.
        void RecordImpression();
    }
}
