/// <summary>
/// A new-server award activity's state. Written and read inside the messages that carry it.
/// </summary>
public class awdacts
{
	public void writebyte(BitsArray ms)
	{
	}

	public void readbyte(BitsArray buff)
	{
	}
}
