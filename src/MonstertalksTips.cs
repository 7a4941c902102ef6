/// <summary>One row of the boss speech by level range table.</summary>
public class MonstertalksTips
{
    [ColumnMapping("bossid")]
    public int bossid;
    [ColumnMapping("minlevel")]
    public int minlevel;
    [ColumnMapping("maxlevel")]
    public int maxlevel;
    [ColumnMapping("str")]
    public string str;
}
