/// <summary>
/// A quiz answer. Written and read inside the messages that carry it.
/// </summary>
public class msg_answer_list
{
	public uint exp;
	public uint flag;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(exp, 32);
		ms.write_uint(flag, 8);
	}

	public void readbyte(BitsArray buff)
	{
		exp = buff.read_uint(32);
		flag = buff.read_uint(8);
	}
}
