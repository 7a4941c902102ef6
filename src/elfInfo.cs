/// <summary>One elf the player owns (RoleInfo.elfDatas).</summary>
public class elfInfo
{
}
