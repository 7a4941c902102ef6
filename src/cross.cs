/// <summary>
/// A cross-collision move. Written and read inside the messages that carry it.
/// </summary>
public class cross
{
	public uint cross_id;
	public uint tm;
	public uint to_x;
	public uint to_y;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(cross_id, 32);
		ms.write_uint(tm, 32);
		ms.write_uint(to_x, 32);
		ms.write_uint(to_y, 32);
	}

	public void readbyte(BitsArray buff)
	{
		cross_id = buff.read_uint(32);
		tm = buff.read_uint(32);
		to_x = buff.read_uint(32);
		to_y = buff.read_uint(32);
	}
}
