/// <summary>One row of the what a map caches table.</summary>
public class MapCacheConfig
{
    [ColumnMapping("mapid")]
    public int mapid;
    [ColumnMapping("cacheType")]
    public int cacheType;
    [ColumnMapping("resId")]
    public int resId;
    [ColumnMapping("cacheNum")]
    public int cacheNum;
    [ColumnMapping("IsForIns")]
    public bool IsForIns;
}
