/// <summary>
/// A PvP info entry. Written and read inside the messages that carry it.
/// </summary>
public class msg_pvipinfo
{
	public void writebyte(BitsArray ms)
	{
	}

	public void readbyte(BitsArray buff)
	{
	}
}
