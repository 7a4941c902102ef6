/// <summary>One row of the server error texts by code table.</summary>
public class SystemErrorCode
{
    [ColumnMapping("key")]
    public int key;
    [ColumnMapping("val")]
    public string val;
}
