/// <summary>
/// A timed level trigger. Written and read inside the messages that carry it.
/// </summary>
public class tmtrigs
{
	public uint showid;
	public uint tm;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(showid, 32);
		ms.write_uint(tm, 32);
	}

	public void readbyte(BitsArray buff)
	{
		showid = buff.read_uint(32);
		tm = buff.read_uint(32);
	}
}
