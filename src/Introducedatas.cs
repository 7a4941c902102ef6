/// <summary>One row of the system introductions table.</summary>
public class Introducedatas
{
    [ColumnMapping("id")]
    public int id;
    [ColumnMapping("group")]
    public int group;
}
