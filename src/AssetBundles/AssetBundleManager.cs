namespace AssetBundles
{
    /// <summary>
    /// The folder of the asset bundles, the same under StreamingAssets, the local assets
    /// (persistentDataPath) and the resource server: one per platform, named as PlatformType.
    /// </summary>
    public static class AssetBundleManager
    {
        public static string ABDir = "/" + PlatformType.assetbundles + "/";
    }
}
