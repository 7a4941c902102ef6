/// <summary>
/// A skill book. Written and read inside the messages that carry it.
/// </summary>
public class skillbooks
{
	public uint bkid;
	public uint bk_lvl;
	public bool islearn;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(bkid, 32);
		ms.write_uint(bk_lvl, 32);
		ms.write_bool(islearn);
	}

	public void readbyte(BitsArray buff)
	{
		bkid = buff.read_uint(32);
		bk_lvl = buff.read_uint(32);
		islearn = buff.read_bool();
	}
}
