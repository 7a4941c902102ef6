/// <summary>
/// The clan donations made today (day d of month mon): gold and diamonds. Written and read inside the messages that carry it.
/// </summary>
public class day_recordC
{
	public int d;
	public int mon;
	public uint gold;
	public uint yb;

	public void writebyte(BitsArray ms)
	{
		ms.write_int(d, 8);
		ms.write_int(mon, 8);
		ms.write_uint(gold, 32);
		ms.write_uint(yb, 32);
	}

	public void readbyte(BitsArray buff)
	{
		d = buff.read_int(8);
		mon = buff.read_int(8);
		gold = buff.read_uint(32);
		yb = buff.read_uint(32);
	}
}
