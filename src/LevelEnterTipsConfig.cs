/// <summary>One row of the tips on entering a level table.</summary>
public class LevelEnterTipsConfig
{
    [ColumnMapping("LevelId")]
    public int LevelId;
}
