/// <summary>
/// A level (instance) the player can enter. Written and read inside the messages that carry it.
/// </summary>
public class msg_lvls
{
	public uint llid;
	public uint diff_lvl;
	public uint ltpid;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(llid, 32);
		ms.write_uint(diff_lvl, 32);
		ms.write_uint(ltpid, 32);
	}

	public void readbyte(BitsArray buff)
	{
		llid = buff.read_uint(32);
		diff_lvl = buff.read_uint(32);
		ltpid = buff.read_uint(32);
	}
}
