/// <summary>
/// A festival level entry. Written and read inside the messages that carry it.
/// </summary>
public class msg_level_info
{
	public void writebyte(BitsArray ms)
	{
	}

	public void readbyte(BitsArray buff)
	{
	}
}
