/// <summary>One row of the jump table: a jump action of a class (CarrType) and the one that follows it.</summary>
public class JumpActionConfig
{
    [ColumnMapping("JumpId")]
    public int JumpId;
    [ColumnMapping("CarrType")]
    public int CarrType;
    [ColumnMapping("JumpActionType")]
    public int JumpActionType;
    [ColumnMapping("ActionID")]
    public int ActionID;
    [ColumnMapping("NextJumpActionid")]
    public int NextJumpActionid;
    [ColumnMapping("JumpActionTotalTime")]
    public float JumpActionTotalTime;
    [ColumnMapping("AttachNextJumpTime")]
    public float AttachNextJumpTime;
    [ColumnMapping("VerticleDis")]
    public float VerticleDis;
    [ColumnMapping("effectname")]
    public string effectname;
    [ColumnMapping("effectbindparent")]
    public string effectbindparent;
    [ColumnMapping("shaketype")]
    public int shaketype;
}
