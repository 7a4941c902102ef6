namespace AssetBundles
{
    /// <summary>
    /// A load AssetBundleManagerNew runs over frames: callers poll IsDone, then read objInst (the
    /// instance of a prefab, or the asset itself; null when nothing could be loaded).
    /// </summary>
    public class ABLoadInfo
    {
        public string path;
        public bool IsDone;
        public UnityEngine.Object objInst;
    }
}
