/// <summary>
/// A lottery log line. Written and read inside the messages that carry it.
/// </summary>
public class lotterylogsC
{
	public void writebyte(BitsArray ms)
	{
	}

	public void readbyte(BitsArray buff)
	{
	}
}
