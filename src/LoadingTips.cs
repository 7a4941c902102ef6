/// <summary>One row of the tips by level range (LoadingTipsAsset, ElfSpeakTipsAsset) table.</summary>
public class LoadingTips
{
    [ColumnMapping("minlevel")]
    public int minlevel;
    [ColumnMapping("maxlevel")]
    public int maxlevel;
    [ColumnMapping("str")]
    public string str;
}
