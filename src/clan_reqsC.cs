/// <summary>
/// One clan join request. Written and read inside the messages that carry it.
/// </summary>
public class clan_reqsC
{
	public uint cid;
	public string name;
	public uint lvl;
	public uint carr;
	public uint carrlvl;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(cid, 32);
		ms.write_str(name == null ? string.Empty : name);
		ms.write_uint(lvl, 32);
		ms.write_uint(carr, 8);
		ms.write_uint(carrlvl, 8);
	}

	public void readbyte(BitsArray buff)
	{
		cid = buff.read_uint(32);
		name = buff.read_str();
		lvl = buff.read_uint(32);
		carr = buff.read_uint(8);
		carrlvl = buff.read_uint(8);
	}
}
