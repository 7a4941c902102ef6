/// <summary>One row of the name colours by row table.</summary>
public class NameColor
{
    [ColumnMapping("color")]
    public string color;
}
