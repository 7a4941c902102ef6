/// <summary>One skill the player owns (RoleInfo.OwnedskilList).</summary>
public class skilldata
{
	public uint skid;
	public uint sklvl;
}
