/// <summary>One row of the atlas table: where an atlas is loaded from and whether it is unloaded when its panel closes.</summary>
public class AtlasCtrlConfig
{
    [ColumnMapping("atlasName")]
    public string atlasName;
    [ColumnMapping("atlasPath")]
    public string atlasPath;
    [ColumnMapping("Unload")]
    public bool Unload;
}
