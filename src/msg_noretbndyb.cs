/// <summary>
/// An investment return step. Written and read inside the messages that carry it.
/// </summary>
public class msg_noretbndyb
{
	public uint level;
	public uint bndyb;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(level, 32);
		ms.write_uint(bndyb, 32);
	}

	public void readbyte(BitsArray buff)
	{
		level = buff.read_uint(32);
		bndyb = buff.read_uint(32);
	}
}
