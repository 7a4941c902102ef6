using System.Collections.Generic;

/// <summary>What the client knows of another player in view (RemotePlayerManager.RemotePlayerInfos, by iid).</summary>
public class RemotePlayerInfo
{
	public uint iid;
	public uint cid;
	public string name = string.Empty;
	public uint camp;
	public uint carr;
	public uint carrlvl;
	public uint sex;
	public uint level;
	public int hp;
	public int max_hp;
	public uint clanid;
	public uint teamid;
	public List<EquipInfo> eqp = new List<EquipInfo>();
}
