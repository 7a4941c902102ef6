/// <summary>One row of the festival activity rows table.</summary>
public class FestivalAcitveData
{
    /// <summary>
    /// Each ColumnMapping string names the table column its field is read from; here every string
    /// matches its field's name.
    /// </summary>
    [ColumnMapping("activeType")]
    public int activeType;
    /// <summary>
    /// title is the only string column; the rest are read as ints.
    /// </summary>
    [ColumnMapping("title")]
    public string title;
    [ColumnMapping("awdid")]
    public int awdid;
    [ColumnMapping("cardid")]
    public int cardid;
    /// <summary>
    /// Item slots 1 to 6 each take an id and a count, item1Id with item1Numb and so on.
    /// </summary>
    [ColumnMapping("item1Id")]
    public int item1Id;
    [ColumnMapping("item1Numb")]
    public int item1Numb;
    [ColumnMapping("item2Id")]
    public int item2Id;
    [ColumnMapping("item2Numb")]
    public int item2Numb;
    [ColumnMapping("item3Id")]
    public int item3Id;
    [ColumnMapping("item3Numb")]
    public int item3Numb;
    [ColumnMapping("item4Id")]
    public int item4Id;
    [ColumnMapping("item4Numb")]
    public int item4Numb;
    [ColumnMapping("item5Id")]
    public int item5Id;
    [ColumnMapping("item5Numb")]
    public int item5Numb;
    [ColumnMapping("item6Id")]
    public int item6Id;
    [ColumnMapping("item6Numb")]
    public int item6Numb;
    [ColumnMapping("mapID")]
    public int mapID;
    [ColumnMapping("posX")]
    public int posX;
    [ColumnMapping("posY")]
    public int posY;
}
