/// <summary>
/// A skill. Written and read inside the messages that carry it.
/// </summary>
public class skillsInfo
{
	public uint skid;
	public uint sklvl;
	public bool islearn;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(skid, 32);
		ms.write_uint(sklvl, 32);
		ms.write_bool(islearn);
	}

	public void readbyte(BitsArray buff)
	{
		skid = buff.read_uint(32);
		sklvl = buff.read_uint(32);
		islearn = buff.read_bool();
	}
}
