/// <summary>One row of the player skill table: its action, cool-downs, range and effects.</summary>
public class SkillTemplate
{
    /// <summary>
    /// Every field is filled from the column its ColumnMapping attribute names; the range column is
    /// spelled _attackRange in both the mapping and the field.
    /// </summary>
    [ColumnMapping("skillID")]
    public int skillID;
    [ColumnMapping("skillName")]
    public string skillName;
    [ColumnMapping("skillPos")]
    public int skillPos;
    [ColumnMapping("resourceId")]
    public int resourceId;
    [ColumnMapping("actionId")]
    public int actionId;
    [ColumnMapping("actionName")]
    public string actionName;
    [ColumnMapping("endActionId")]
    public int endActionId;
    [ColumnMapping("nextSkillid")]
    public int nextSkillid;
    [ColumnMapping("cdgroup")]
    public int cdgroup;
    /// <summary>
    /// SkillCooldown, actionCd and ComboMaxEffectTime are floats, unlike the int columns around
    /// them, so fractional table values are kept.
    /// </summary>
    [ColumnMapping("SkillCooldown")]
    public float SkillCooldown;
    [ColumnMapping("actionCd")]
    public float actionCd;
    [ColumnMapping("ComboMaxEffectTime")]
    public float ComboMaxEffectTime;
    /// <summary>
    /// This mp comes from the table row; SvrSkillConfig.get_skill_mp_cost_by_skillid reads a
    /// separate mp attribute from the server skill config.
    /// </summary>
    [ColumnMapping("mp")]
    public int mp;
    [ColumnMapping("_attackRange")]
    public float _attackRange;
    [ColumnMapping("effectRadius")]
    public float effectRadius;
    [ColumnMapping("rangeType")]
    public int rangeType;
    [ColumnMapping("DartDis")]
    public float DartDis;
    [ColumnMapping("skillUseTarget")]
    public int skillUseTarget;
    [ColumnMapping("ShakeType")]
    public int ShakeType;
    [ColumnMapping("KillDieType")]
    public int KillDieType;
}
