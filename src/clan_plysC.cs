/// <summary>
/// One clan member. Written and read inside the messages that carry it.
/// </summary>
public class clan_plysC
{
	public uint cid;
	public string name;
	public uint lvl;
	public uint carr;
	public uint carrlvl;
	public uint clana;
	public uint clanc;
	public uint lastlogoff;

	/// <summary>
	/// Writes the fields in declaration order and sends a null name as an empty string. carr,
	/// carrlvl and clanc take 8 bits; the rest take 32.
	/// </summary>
	public void writebyte(BitsArray ms)
	{
		ms.write_uint(cid, 32);
		ms.write_str(name == null ? string.Empty : name);
		ms.write_uint(lvl, 32);
		ms.write_uint(carr, 8);
		ms.write_uint(carrlvl, 8);
		ms.write_uint(clana, 32);
		ms.write_uint(clanc, 8);
		ms.write_uint(lastlogoff, 32);
	}

	/// <summary>
	/// Must match writebyte field for field and width for width, or every later field in the
	/// message is misread.
	/// </summary>
	public void readbyte(BitsArray buff)
	{
		cid = buff.read_uint(32);
		name = buff.read_str();
		lvl = buff.read_uint(32);
		carr = buff.read_uint(8);
		carrlvl = buff.read_uint(8);
		clana = buff.read_uint(32);
		clanc = buff.read_uint(8);
		lastlogoff = buff.read_uint(32);
	}
}
