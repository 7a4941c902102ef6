/// <summary>
/// Plain data holder pairing a skill's numeric levels and requirements with display text; it has no
/// behavior, and its strings start empty, not null.
/// </summary>
public class NeedShowInfo
{
	public uint skillID;

	public uint skillevel;

	public uint skilllevellimit;

	public uint needlevel;

	public uint need_skill;

	public uint need_skill_lvl;

	public uint exepoint;

	public string skillname = string.Empty;

	public string curskilllevel = string.Empty;

	public string nextskilllevel = string.Empty;

	public string curskilldcr = string.Empty;

	public string nextskilldcr = string.Empty;
}
