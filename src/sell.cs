/// <summary>
/// One item on sale in a shop channel. Written and read inside the messages that carry it.
/// </summary>
public class sell
{
	public void writebyte(BitsArray ms)
	{
	}

	public void readbyte(BitsArray buff)
	{
	}
}
