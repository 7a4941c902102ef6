/// <summary>
/// A state's parameters. Written and read inside the messages that carry it.
/// </summary>
public class msg_state_par
{
	public uint id;
	public bool bless;
	public uint end_tm;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(id, 32);
		ms.write_bool(bless);
		ms.write_uint(end_tm, 32);
	}

	public void readbyte(BitsArray buff)
	{
		id = buff.read_uint(32);
		bless = buff.read_bool();
		end_tm = buff.read_uint(32);
	}
}
