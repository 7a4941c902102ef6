/// <summary>
/// One activity's open time. Written and read inside the messages that carry it.
/// </summary>
public class msg_app_act
{
	public uint id;
	public uint starttm;
	public uint endtm;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(id, 32);
		ms.write_uint(starttm, 32);
		ms.write_uint(endtm, 32);
	}

	public void readbyte(BitsArray buff)
	{
		id = buff.read_uint(32);
		starttm = buff.read_uint(32);
		endtm = buff.read_uint(32);
	}
}
