/// <summary>
/// A jump to to_x,to_y (hundredths) taking tm ms. Written and read inside the messages that carry it.
/// </summary>
public class msg_jump
{
	public uint to_x;
	public uint to_y;
	public uint tm;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(to_x, 32);
		ms.write_uint(to_y, 32);
		ms.write_uint(tm, 32);
	}

	public void readbyte(BitsArray buff)
	{
		to_x = buff.read_uint(32);
		to_y = buff.read_uint(32);
		tm = buff.read_uint(32);
	}
}
