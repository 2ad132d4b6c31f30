using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    // This defines the client side interface for a Custom Native Ad proxy object.
    // There can be different implementations of this interface exposed from the
    // common codebase such that AdMob classes would be using the correct
    // implementation at runtime on different platforms without having to
    // explicitly compile for a given platform.
    public interface ICustomNativeTemplateClient
    {
        // Returns the ad's custom native template ID.
        string GetTemplateId();

        // Returns the byte array corresponding to the given key, or null if it is not present.
        byte[] GetImageByteArray(string key);

        // Returns the collection of available asset names.
        List<string> GetAvailableAssetNames();

        // Returns the string corresponding to the given key, or null if it is not present.
        string GetText(string key);

        // Performs a click on the asset corresponding to the key.
        void PerformClick(string assetName);

        // Call recordImpression on the underlying Native Custom Template ad.
        void RecordImpression();
    }
}
