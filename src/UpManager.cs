using UnityEngine;

/// <summary>
/// Where the download and copy queues keep files: the local assets folder and its file list
/// (the same rr.dat the updater writes), to which each saved file is appended.
/// </summary>
public static class UpManager
{
    public static string LocalFileListName = "rr.dat";

    public static string LocalAssetsPath
    {
        get { return Application.persistentDataPath + AssetBundles.AssetBundleManagerNew.AssetBundleDir; }
    }
}
