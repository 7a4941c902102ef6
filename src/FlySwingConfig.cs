/// <summary>One row of the flying wings per class and sex table.</summary>
public class FlySwingConfig
{
    /// <summary>
    /// carr and sex are the only int columns; all the others are strings.
    /// </summary>
    [ColumnMapping("carr")]
    public int carr;
    [ColumnMapping("sex")]
    public int sex;
    [ColumnMapping("model")]
    public string model;
    [ColumnMapping("parent")]
    public string parent;
    [ColumnMapping("effectFlyUp")]
    public string effectFlyUp;
    [ColumnMapping("effectFlying")]
    public string effectFlying;
    [ColumnMapping("effectFlyDown")]
    public string effectFlyDown;
    [ColumnMapping("effectLeftHand")]
    public string effectLeftHand;
    [ColumnMapping("effectRightHand")]
    public string effectRightHand;
    /// <summary>
    /// upTime, downTime and buffTime are held as strings too, so any use of them as numbers must
    /// parse them.
    /// </summary>
    [ColumnMapping("upTime")]
    public string upTime;
    [ColumnMapping("downTime")]
    public string downTime;
    [ColumnMapping("buffTime")]
    public string buffTime;
}
