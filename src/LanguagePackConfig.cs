/// <summary>One row of the language texts: group (id), key, text table.</summary>
public class LanguagePackConfig
{
    [ColumnMapping("id")]
    public string id;
    [ColumnMapping("key")]
    public string key;
    [ColumnMapping("val")]
    public string val;
}
