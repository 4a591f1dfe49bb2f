using System.Collections.Generic;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform access to one loaded custom native template ad. Text and image assets are looked up
    /// by the names GetAvailableAssetNames returns.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Gets the template id of this custom native template ad.
        string GetTemplateId();

        // Gets the image asset associated with the passed asset name.
        byte[] GetImageByteArray(string key);

        // Returns the available asset names in the unified response.
        List<string> GetAvailableAssetNames();


        // Gets the asset associated with the passed asset name.
        string GetText(string key);

        // Reports that a user has clicked an asset.
        void PerformClick(string assetName);

        // Reports that the ad was shown to the user.
        void RecordImpression();
    }
}
