/// <summary>
/// The own clan member info. Written and read inside the messages that carry it.
/// </summary>
public class self_clan_infoC
{
	public uint clana;
	public uint clang;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(clana, 32);
		ms.write_uint(clang, 32);
	}

	public void readbyte(BitsArray buff)
	{
		clana = buff.read_uint(32);
		clang = buff.read_uint(32);
	}
}
