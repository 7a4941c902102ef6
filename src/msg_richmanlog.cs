/// <summary>
/// A rich-man game log line. Written and read inside the messages that carry it.
/// </summary>
public class msg_richmanlog
{
	public void writebyte(BitsArray ms)
	{
	}

	public void readbyte(BitsArray buff)
	{
	}
}
