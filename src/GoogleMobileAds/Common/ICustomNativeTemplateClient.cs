namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    // Defines wrapper to access CustomNativeTemplateAd methods.
    // Helps avoid leaking SDK languages (Java/Objc) to C#.  This is transitional.  In the ideal scenario the CustomNativeTemplateAd class will exist in C#.
    public interface ICustomNativeTemplateClient
    {
        // Returns the Id of the Custom native template.
        string GetTemplateId();

        // Returns the bytes of the image asset for the key specified.
        byte[] GetImageByteArray(string key);

        // Returns all the available asset names associated with this custom template.
        List<string> GetAvailableAssetNames();

        // Returns the string value for the specified key.
        string GetText(string key);

        // Performs the click action for the specified asset.
        void PerformClick(string assetName);

        // Records an impression event with Google Mobile Ads.
        void RecordImpression();
    }
}
