/// <summary>
/// One rank row. Written and read inside the messages that carry it.
/// </summary>
public class pls
{
	public uint cid;
	public string name;
	public uint rnkv;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(cid, 32);
		ms.write_str(name == null ? string.Empty : name);
		ms.write_uint(rnkv, 32);
	}

	public void readbyte(BitsArray buff)
	{
		cid = buff.read_uint(32);
		name = buff.read_str();
		rnkv = buff.read_uint(32);
	}
}
