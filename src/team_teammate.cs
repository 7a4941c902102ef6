/*
 * Holds one teammate and packs it into or out of a BitsArray. writebyte and readbyte walk the same
 * fields in the same order and widths, and data sits alongside without being sent.
 */
using NetSocket.Request;

/// <summary>
/// One teammate. Written and read inside the messages that carry it.
/// </summary>
public class team_teammate
{
	public uint cid;
	public int idx;
	public string name;
	public uint level;
	public uint carr;
	public uint carrlvl;
	public uint sex;
	public uint camp;
	public bool isFaraway;
	/// <summary>
	/// Neither writebyte nor readbyte touches data, so it does not cross the wire, and after
	/// readbyte it keeps whatever value it had before.
	/// </summary>
	public s2c_query_ply_info_res data;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(cid, 32);
		// idx is the only signed field here, written with write_int and read with read_int at 8
		// bits, so the two must stay paired.
		ms.write_int(idx, 8);
		// A null name goes out as an empty string.
		ms.write_str(name == null ? string.Empty : name);
		ms.write_uint(level, 32);
		ms.write_uint(carr, 8);
		ms.write_uint(carrlvl, 8);
		ms.write_uint(sex, 8);
		ms.write_uint(camp, 8);
		ms.write_bool(isFaraway);
	}

	public void readbyte(BitsArray buff)
	{
		cid = buff.read_uint(32);
		idx = buff.read_int(8);
		name = buff.read_str();
		level = buff.read_uint(32);
		carr = buff.read_uint(8);
		carrlvl = buff.read_uint(8);
		sex = buff.read_uint(8);
		camp = buff.read_uint(8);
		isFaraway = buff.read_bool();
	}
}
