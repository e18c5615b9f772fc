namespace GoogleMobileAds.Api
{
    // Defines the types of native ads supported.
    public enum NativeAdType
    {
        // CustomTemplate ad type.
        CustomTemplate
    }
}
