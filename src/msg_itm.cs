/// <summary>
/// An item and its count. Written and read inside the messages that carry it.
/// </summary>
public class msg_itm
{
	public uint id;
	public uint cnt;
	public uint bnd;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(id, 32);
		ms.write_uint(cnt, 32);
		ms.write_uint(bnd, 8);
	}

	public void readbyte(BitsArray buff)
	{
		id = buff.read_uint(32);
		cnt = buff.read_uint(32);
		bnd = buff.read_uint(8);
	}
}
