/// <summary>
/// The market's own data of a shop. Written and read inside the messages that carry it.
/// </summary>
public class market_data
{
	public void writebyte(BitsArray ms)
	{
	}

	public void readbyte(BitsArray buff)
	{
	}
}
