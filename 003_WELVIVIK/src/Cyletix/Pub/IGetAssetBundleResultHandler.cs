using UnityEngine;

namespace Cyletix.Pub
{
    /// <summary>
    /// The GetAssetBundle callbacks a caller hands to NXPatcherConfig.
    /// </summary>
    public interface IGetAssetBundleResultHandler
    {
        void OnGetAssetBundleResultOnProgress(AssetBundleInformation assetBundleInformation);

        void OnGetAssetBundleResultOnError(Error error);

        void OnGetAssetBundleResultOnComplete(AssetBundle assetBundle);
    }
}
