/// <summary>One row of the camera shake levels table.</summary>
public class ShakeParamConfig
{
    [ColumnMapping("ShakeLevel")]
    public int ShakeLevel;
}
