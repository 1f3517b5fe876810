/*
 * Native ad kinds; CustomTemplate is the sole member, with value zero.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
