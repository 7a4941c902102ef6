/// <summary>One row of the systems that open by level or task table.</summary>
public class OpenSystemData
{
    /// <summary>
    /// Each field takes the value of the column named in its ColumnMapping attribute; here the
    /// field names match those column names exactly.
    /// </summary>
    [ColumnMapping("OpenLevel")]
    public int OpenLevel;
    [ColumnMapping("OpenTaskID")]
    public int OpenTaskID;
    [ColumnMapping("OpenTaskID1")]
    public int OpenTaskID1;
    [ColumnMapping("OpenTaskID2")]
    public int OpenTaskID2;
    [ColumnMapping("ServerDay")]
    public int ServerDay;
    [ColumnMapping("OpenName")]
    public string OpenName;
    [ColumnMapping("AdLevel")]
    public int AdLevel;
    [ColumnMapping("AdContent")]
    public string AdContent;
    /// <summary>
    /// LockCondition and Introduce are kept as raw strings; nothing in this class parses them.
    /// </summary>
    [ColumnMapping("LockCondition")]
    public string LockCondition;
    [ColumnMapping("Introduce")]
    public string Introduce;
}
