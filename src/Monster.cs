/// <summary>One row of the monster table.</summary>
public class Monster
{
    [ColumnMapping("id")]
    public int id;
    [ColumnMapping("name")]
    public string name;
    [ColumnMapping("modelId")]
    public int modelId;
    [ColumnMapping("monCarr")]
    public int monCarr;
    [ColumnMapping("fushukind")]
    public int fushukind;
    [ColumnMapping("wpnstronglevel")]
    public int wpnstronglevel;
    /// <summary>Head sprite of the boss health bar.</summary>
    [ColumnMapping("BossIcon")]
    public string BossIcon;
}
