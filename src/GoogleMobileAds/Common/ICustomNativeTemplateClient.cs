using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Client interface for Native Custom Template Ads.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the Id of the native ad format. Consumed by mediation ad networks.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Returns the byte array representation of an image asset as a byte array.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns a list of custom asset names.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Returns the native custom template ad's string value of an Asset without loading the assets first.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// If your native custom template contains an asset that acts as a clickthrough button that is independent
        /// of the other view elements, call the PerformClick() method from the UnityEvent listener that was attached
        /// to that button during initialization of the native custom template ad.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Call this method when a custom native ad has occured.
        /// </summary>
        void RecordImpression();
    }
}
