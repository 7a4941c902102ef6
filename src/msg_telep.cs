/// <summary>
/// A teleport of a skill hit. Written and read inside the messages that carry it.
/// </summary>
public class msg_telep
{
	public void writebyte(BitsArray ms)
	{
	}

	public void readbyte(BitsArray buff)
	{
	}
}
