/// <summary>
/// One buddy. Written and read inside the messages that carry it.
/// </summary>
public class msg_buddy
{
	public uint fcid;
	public string name;
	public uint type;
	public uint lvl;
	public uint carr;
	public uint carrlvl;
	public uint sex;
	public uint camp;
	public uint online;
	public uint combpt;

	/// <summary>
	/// Writes the fields in declaration order and sends a null name as an empty string. type, carr,
	/// carrlvl, sex, camp and online take 8 bits each; fcid, lvl and combpt take 32.
	/// </summary>
	public void writebyte(BitsArray ms)
	{
		ms.write_uint(fcid, 32);
		ms.write_str(name == null ? string.Empty : name);
		ms.write_uint(type, 8);
		ms.write_uint(lvl, 32);
		ms.write_uint(carr, 8);
		ms.write_uint(carrlvl, 8);
		ms.write_uint(sex, 8);
		ms.write_uint(camp, 8);
		ms.write_uint(online, 8);
		ms.write_uint(combpt, 32);
	}

	/// <summary>
	/// Reads the fields back in writebyte's exact order and widths, so a change to one side must be
	/// made to the other.
	/// </summary>
	public void readbyte(BitsArray buff)
	{
		fcid = buff.read_uint(32);
		name = buff.read_str();
		type = buff.read_uint(8);
		lvl = buff.read_uint(32);
		carr = buff.read_uint(8);
		carrlvl = buff.read_uint(8);
		sex = buff.read_uint(8);
		camp = buff.read_uint(8);
		online = buff.read_uint(8);
		combpt = buff.read_uint(32);
	}
}
