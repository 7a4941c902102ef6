/// <summary>One row of the special missions table.</summary>
public class SpecialMissionData
{
    [ColumnMapping("MissionId")]
    public int MissionId;
    [ColumnMapping("Type")]
    public int Type;
    [ColumnMapping("Action")]
    public int Action;
}
