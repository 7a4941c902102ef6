/// <summary>One row of the art resources by material name table.</summary>
public class ArtRes
{
    [ColumnMapping("matName")]
    public string matName;
}
