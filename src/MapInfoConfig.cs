/// <summary>One row of the maps: file, name, sound table.</summary>
public class MapInfoConfig
{
    [ColumnMapping("id")]
    public int id;
    [ColumnMapping("name")]
    public string name;
    [ColumnMapping("fileName")]
    public string fileName;
    [ColumnMapping("showSceneName")]
    public string showSceneName;
    [ColumnMapping("sound1")]
    public string sound1;
    [ColumnMapping("roleNR")]
    public int roleNR;
    [ColumnMapping("Width")]
    public float Width;
}
