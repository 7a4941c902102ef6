/// <summary>
/// An item count change. Written and read inside the messages that carry it.
/// </summary>
public class msg_modcnts
{
	public uint id;
	public uint cnt;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(id, 32);
		ms.write_uint(cnt, 32);
	}

	public void readbyte(BitsArray buff)
	{
		id = buff.read_uint(32);
		cnt = buff.read_uint(32);
	}
}
