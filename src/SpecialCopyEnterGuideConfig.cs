/// <summary>One row of the guides to special copies by NPC table.</summary>
public class SpecialCopyEnterGuideConfig
{
    [ColumnMapping("NpcId")]
    public int NpcId;
}
