using UnityEngine;

/// <summary>
/// One entry of CopyManager's queue: a file of the package's StreamingAssets read through WWW
/// (StartCopy) and written under the local assets folder once read (Copy).
/// </summary>
public class CopyFile
{
    public string fileName;
    public CopyState state = CopyState.Waiting;
    public WWW www;

    public void StartCopy()
    {
        state = CopyState.Copying;
        www = new WWW("file://" + Application.streamingAssetsPath + AssetBundles.AssetBundleManagerNew.AssetBundleDir + fileName);
    }

    public void Copy()
    {
        FileApp.WriteFileToDisk(UpManager.LocalAssetsPath + fileName, www.bytes);
    }
}
