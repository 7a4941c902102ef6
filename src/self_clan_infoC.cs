/// <summary>
/// The own clan member info. Written and read inside the messages that carry it.
/// </summary>
public class self_clan_infoC
{
	public uint clana;
	public uint clang;
	public uint cur_clanagld;
	public uint cur_clanayb;
	/// <summary>1: today's salary was taken.</summary>
	public uint get_salary;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(clana, 32);
		ms.write_uint(clang, 32);
		ms.write_uint(cur_clanagld, 32);
		ms.write_uint(cur_clanayb, 32);
		ms.write_uint(get_salary, 32);
	}

	public void readbyte(BitsArray buff)
	{
		clana = buff.read_uint(32);
		clang = buff.read_uint(32);
		cur_clanagld = buff.read_uint(32);
		cur_clanayb = buff.read_uint(32);
		get_salary = buff.read_uint(32);
	}
}
