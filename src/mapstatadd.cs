/// <summary>
/// A map state added. Written and read inside the messages that carry it.
/// </summary>
public class mapstatadd
{
	public uint id;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(id, 32);
	}

	public void readbyte(BitsArray buff)
	{
		id = buff.read_uint(32);
	}
}
