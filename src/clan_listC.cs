/// <summary>
/// One row of the clan list. Written and read inside the messages that carry it.
/// </summary>
public class clan_listC
{
	public uint id;
	public string clname;
	public string name;
	public uint lvl;
	public uint camp;
	public uint plycnt;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(id, 32);
		ms.write_str(clname == null ? string.Empty : clname);
		ms.write_str(name == null ? string.Empty : name);
		ms.write_uint(lvl, 32);
		ms.write_uint(camp, 8);
		ms.write_uint(plycnt, 32);
	}

	public void readbyte(BitsArray buff)
	{
		id = buff.read_uint(32);
		clname = buff.read_str();
		name = buff.read_str();
		lvl = buff.read_uint(32);
		camp = buff.read_uint(8);
		plycnt = buff.read_uint(32);
	}
}
