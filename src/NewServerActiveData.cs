/// <summary>One row of the new-server activity rows table.</summary>
public class NewServerActiveData
{
    /// <summary>
    /// The ColumnMapping string, not the field name, names the table column this field maps to.
    /// </summary>
    [ColumnMapping("dataType")]
    public int dataType;
    [ColumnMapping("awdid")]
    public int awdid;
    [ColumnMapping("titleName")]
    public string titleName;
    [ColumnMapping("itemId1")]
    public int itemId1;
    [ColumnMapping("itemId1Cnt")]
    public int itemId1Cnt;
    /// <summary>
    /// Only the first item has a Flvl column; items 2 and 3 carry just an id and a count.
    /// </summary>
    [ColumnMapping("itemId1Flvl")]
    public int itemId1Flvl;
    [ColumnMapping("itemId2")]
    public int itemId2;
    [ColumnMapping("itemId2Cnt")]
    public int itemId2Cnt;
    [ColumnMapping("itemId3")]
    public int itemId3;
    [ColumnMapping("itemId3Cnt")]
    public int itemId3Cnt;
}
