/// <summary>
/// A VIP level award and its state (2 claimed). Written and read inside the messages that carry it.
/// </summary>
public class fbvip_awd
{
	public uint lvl;
	public uint get_state;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(lvl, 32);
		ms.write_uint(get_state, 8);
	}

	public void readbyte(BitsArray buff)
	{
		lvl = buff.read_uint(32);
		get_state = buff.read_uint(8);
	}
}
