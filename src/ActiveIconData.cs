/// <summary>One row of the activity icons by task table.</summary>
public class ActiveIconData
{
    [ColumnMapping("TaskID")]
    public int TaskID;
}
