using System.Collections.Generic;

/// <summary>
/// VIP level, free respawns used, award states and when the membership ends (server seconds). Written and read inside the messages that carry it.
/// </summary>
public class vip_info
{
	public uint vip;
	public uint respawn;
	public List<fbvip_awd> fbvip_awd;
	public uint expire_tm;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(vip, 32);
		ms.write_uint(respawn, 32);
		ms.write_uint(fbvip_awd == null ? 0u : (uint)fbvip_awd.Count, 16);
		for (int i = 0; fbvip_awd != null && i < fbvip_awd.Count; i++)
			fbvip_awd[i].writebyte(ms);
		ms.write_uint(expire_tm, 32);
	}

	public void readbyte(BitsArray buff)
	{
		vip = buff.read_uint(32);
		respawn = buff.read_uint(32);
		fbvip_awd = new List<fbvip_awd>();
		for (uint i = buff.read_uint(16); i > 0; i--)
		{
			fbvip_awd e = new fbvip_awd();
			e.readbyte(buff);
			fbvip_awd.Add(e);
		}
		expire_tm = buff.read_uint(32);
	}
}
