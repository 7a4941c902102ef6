/// <summary>
/// A clan territory office award. Written and read inside the messages that carry it.
/// </summary>
public class msg_clanter_office_awd
{
	public uint state;
	public uint clanc;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(state, 8);
		ms.write_uint(clanc, 32);
	}

	public void readbyte(BitsArray buff)
	{
		state = buff.read_uint(8);
		clanc = buff.read_uint(32);
	}
}
