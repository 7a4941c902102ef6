/// <summary>One row of the experience per level table.</summary>
public class LevelExperienceData
{
    [ColumnMapping("Level")]
    public int Level;
}
