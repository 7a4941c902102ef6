/// <summary>
/// A current achievement step. Written and read inside the messages that carry it.
/// </summary>
public class msg_curr
{
	public void writebyte(BitsArray ms)
	{
	}

	public void readbyte(BitsArray buff)
	{
	}
}
