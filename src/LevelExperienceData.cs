/// <summary>One row of the experience per level table.</summary>
public class LevelExperienceData
{
    [ColumnMapping("Level")]
    public int Level;
    /// <summary>The exp that passes this level (the main screen's exp bar is full at it).</summary>
    [ColumnMapping("Exp")]
    public int Exp;
}
