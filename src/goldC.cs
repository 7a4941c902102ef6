/// <summary>
/// Dropped gold. Written and read inside the messages that carry it.
/// </summary>
public class goldC
{
	public uint gold;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(gold, 32);
	}

	public void readbyte(BitsArray buff)
	{
		gold = buff.read_uint(32);
	}
}
