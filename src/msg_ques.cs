/// <summary>
/// A feedback question. Written and read inside the messages that carry it.
/// </summary>
public class msg_ques
{
	public void writebyte(BitsArray ms)
	{
	}

	public void readbyte(BitsArray buff)
	{
	}
}
