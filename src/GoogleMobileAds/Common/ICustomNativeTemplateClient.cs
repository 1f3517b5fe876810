namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Wraps one loaded custom native ad. Asset keys can be listed with GetAvailableAssetNames.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Returns the template ID.
        string GetTemplateId();

        // Returns an Image asset in byte array format.
        byte[] GetImageByteArray(string key);

        // Returns the names of all available assets.
        List<string> GetAvailableAssetNames();

        // Returns a string asset given its key.
        string GetText(string key);

        // Performs a click on the asset specified by its key.
        void PerformClick(string assetName);

        // Records a user impression with the associated native ad object.
        void RecordImpression();
    }
}
