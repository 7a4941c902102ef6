/// <summary>One row of the texts by feature table.</summary>
public class LanguageData
{
    [ColumnMapping("Features")]
    public string Features;
    [ColumnMapping("FeaturesType")]
    public string FeaturesType;
    [ColumnMapping("Text")]
    public string Text;
}
