/// <summary>
/// A diamond rank activity. Written and read inside the messages that carry it.
/// </summary>
public class ybract
{
	public void writebyte(BitsArray ms)
	{
	}

	public void readbyte(BitsArray buff)
	{
	}
}
