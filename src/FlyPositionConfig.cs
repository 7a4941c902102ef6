/// <summary>One row of the where a task flight ends table.</summary>
public class FlyPositionConfig
{
    [ColumnMapping("taskId")]
    public int taskId;
    [ColumnMapping("endpositionx")]
    public float endpositionx;
    [ColumnMapping("endpositiony")]
    public float endpositiony;
    [ColumnMapping("totaltime")]
    public int totaltime;
    [ColumnMapping("upHeight")]
    public int upHeight;
}
