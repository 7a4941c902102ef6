/// <summary>One row of the pages of an opened system table.</summary>
public class OpenSystemPageData
{
    [ColumnMapping("SystemType")]
    public int SystemType;
    [ColumnMapping("SystemPage")]
    public int SystemPage;
    [ColumnMapping("OpenLevel")]
    public int OpenLevel;
}
