/// <summary>
/// An achievement. Written and read inside the messages that carry it.
/// </summary>
public class msg_ach
{
	public void writebyte(BitsArray ms)
	{
	}

	public void readbyte(BitsArray buff)
	{
	}
}
