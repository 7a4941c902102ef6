/// <summary>
/// One row of the texts by feature table. DataBase keeps these rows in its prefab (they are not
/// parsed at start-up), so the row is serializable.
/// </summary>
[System.Serializable]
public class LanguageData
{
    [ColumnMapping("Features")]
    public string Features;
    [ColumnMapping("FeaturesType")]
    public string FeaturesType;
    [ColumnMapping("Text")]
    public string Text;
}
