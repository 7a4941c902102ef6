/// <summary>
/// A trial item that expired. Written and read inside the messages that carry it.
/// </summary>
public class del_education
{
	public uint id;
	public uint expire;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(id, 32);
		ms.write_uint(expire, 32);
	}

	public void readbyte(BitsArray buff)
	{
		id = buff.read_uint(32);
		expire = buff.read_uint(32);
	}
}
