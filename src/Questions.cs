/// <summary>One row of the quiz questions table.</summary>
public class Questions
{
    /// <summary>
    /// The four string columns a1 to a4 and the int columns min and max are stored as read; no
    /// method here relates them.
    /// </summary>
    [ColumnMapping("id")]
    public int id;
    [ColumnMapping("title")]
    public string title;
    [ColumnMapping("a1")]
    public string a1;
    [ColumnMapping("a2")]
    public string a2;
    [ColumnMapping("a3")]
    public string a3;
    [ColumnMapping("a4")]
    public string a4;
    [ColumnMapping("min")]
    public int min;
    [ColumnMapping("max")]
    public int max;
}
