/// <summary>
/// An item kind and count (a donation). Written and read inside the messages that carry it.
/// </summary>
public class itmsC
{
	public uint tpid;
	public uint cnt;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(tpid, 32);
		ms.write_uint(cnt, 32);
	}

	public void readbyte(BitsArray buff)
	{
		tpid = buff.read_uint(32);
		cnt = buff.read_uint(32);
	}
}
