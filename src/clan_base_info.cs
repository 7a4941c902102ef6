/// <summary>
/// A clan's base info. Written and read inside the messages that carry it.
/// </summary>
public class clan_base_info
{
	public string name;
	public string clname;
	public uint lvl;
	public string board;
	public uint direct_join;
	public uint clan_pt;

	public void writebyte(BitsArray ms)
	{
		ms.write_str(name == null ? string.Empty : name);
		ms.write_str(clname == null ? string.Empty : clname);
		ms.write_uint(lvl, 32);
		ms.write_str(board == null ? string.Empty : board);
		ms.write_uint(direct_join, 8);
		ms.write_uint(clan_pt, 32);
	}

	public void readbyte(BitsArray buff)
	{
		name = buff.read_str();
		clname = buff.read_str();
		lvl = buff.read_uint(32);
		board = buff.read_str();
		direct_join = buff.read_uint(8);
		clan_pt = buff.read_uint(32);
	}
}
