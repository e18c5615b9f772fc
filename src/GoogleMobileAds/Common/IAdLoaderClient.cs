namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // Defines an AdLoader that can load all types of native ads as well as errors.
    // AdLoader is agnostic of SDK language (C#/Java/Objc).  i.e. You can create various helper
    // classes to help create AdLoaders that helps comform to your SDK language's style.
    public interface IAdLoaderClient
    {
        // Raised when a custom native template ad has been successfully loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Raised when an ad request failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Calls LoadAd on the client.
        void LoadAd(AdRequest request);
    }
}
