/// <summary>One row of the how a skill shows its damage numbers table.</summary>
public class SkillDamageShowConfig
{
    [ColumnMapping("skillId")]
    public int skillId;
}
