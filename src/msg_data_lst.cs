/// <summary>
/// A data list entry. Written and read inside the messages that carry it.
/// </summary>
public class msg_data_lst
{
	public void writebyte(BitsArray ms)
	{
	}

	public void readbyte(BitsArray buff)
	{
	}
}
