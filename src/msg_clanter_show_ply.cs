/// <summary>
/// One territory owner shown. Written and read inside the messages that carry it.
/// </summary>
public class msg_clanter_show_ply
{
	public uint cid;
	public string name;
	public uint clanc;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(cid, 32);
		ms.write_str(name == null ? string.Empty : name);
		ms.write_uint(clanc, 8);
	}

	public void readbyte(BitsArray buff)
	{
		cid = buff.read_uint(32);
		name = buff.read_str();
		clanc = buff.read_uint(8);
	}
}
