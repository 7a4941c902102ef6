/// <summary>One row of the guide steps (GuildAsset, ExpernenceGuildAsset) table.</summary>
public class GuildData
{
    /// <summary>
    /// Each ColumnMapping names the column its field is read from; AudioSource is the only string
    /// column, and the rest are ints.
    /// </summary>
    [ColumnMapping("GuildID")]
    public int GuildID;
    [ColumnMapping("GuildIndex")]
    public int GuildIndex;
    [ColumnMapping("MissionType")]
    public int MissionType;
    [ColumnMapping("OpenLevel")]
    public int OpenLevel;
    [ColumnMapping("OpenTaskID")]
    public int OpenTaskID;
    [ColumnMapping("ShowNpc")]
    public int ShowNpc;
    [ColumnMapping("AudioSource")]
    public string AudioSource;
}
