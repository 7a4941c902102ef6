/// <summary>One row of the head colours by job table.</summary>
public class HeadColorConifg
{
    [ColumnMapping("JobId")]
    public int JobId;
    [ColumnMapping("ColorKindID")]
    public int ColorKindID;
    [ColumnMapping("Color_r")]
    public float Color_r;
    [ColumnMapping("Color_g")]
    public float Color_g;
    [ColumnMapping("Color_b")]
    public float Color_b;
    [ColumnMapping("Color_alpha")]
    public float Color_alpha;
}
