/// <summary>
/// A player asking to join, or invitable. Written and read inside the messages that carry it.
/// </summary>
public class team_join_reqs
{
	public uint cid;
	public string name;
	public uint level;
	public uint carr;
	public uint carrlvl;
	public uint sex;
	public uint camp;
	public uint type;
	public uint sameteam;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(cid, 32);
		ms.write_str(name == null ? string.Empty : name);
		ms.write_uint(level, 32);
		ms.write_uint(carr, 8);
		ms.write_uint(carrlvl, 8);
		ms.write_uint(sex, 8);
		ms.write_uint(camp, 8);
		ms.write_uint(type, 8);
		ms.write_uint(sameteam, 8);
	}

	public void readbyte(BitsArray buff)
	{
		cid = buff.read_uint(32);
		name = buff.read_str();
		level = buff.read_uint(32);
		carr = buff.read_uint(8);
		carrlvl = buff.read_uint(8);
		sex = buff.read_uint(8);
		camp = buff.read_uint(8);
		type = buff.read_uint(8);
		sameteam = buff.read_uint(8);
	}
}
