/// <summary>
/// The discount market's discount (hundredths). Written and read inside the messages that carry it.
/// </summary>
public class ybmktC
{
	public uint discnt;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(discnt, 32);
	}

	public void readbyte(BitsArray buff)
	{
		discnt = buff.read_uint(32);
	}
}
