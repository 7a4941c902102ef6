/// <summary>
/// A diamond-spend rank point. Written and read inside the messages that carry it.
/// </summary>
public class msg_yb_cost_rnk_pt_arr
{
	public uint id;
	public uint yb;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(id, 32);
		ms.write_uint(yb, 32);
	}

	public void readbyte(BitsArray buff)
	{
		id = buff.read_uint(32);
		yb = buff.read_uint(32);
	}
}
