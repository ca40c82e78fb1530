/*
 * Native ad formats; only the custom template format, value zero, exists.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        // CustomTemplate definition.
        CustomTemplate = 0
    }
}
