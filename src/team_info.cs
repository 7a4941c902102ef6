/// <summary>
/// One published team. Written and read inside the messages that carry it.
/// </summary>
public class team_info
{
	public uint tid;
	public uint ltpid;
	public uint ldiff;
	public string lname;
	public uint lcarr;
	public uint lsex;
	public uint llevel;
	public uint camp;
	public uint curcnt;

	/// <summary>
	/// Fields go out in declaration order at fixed widths with nothing marking where one ends, so
	/// readbyte must take them in exactly this order and at these widths, or every later field
	/// reads shifted bits.
	/// </summary>
	public void writebyte(BitsArray ms)
	{
		ms.write_uint(tid, 32);
		ms.write_uint(ltpid, 32);
		ms.write_uint(ldiff, 32);
		// A null lname is sent as an empty string, so the reader always gets a string back and
		// never null.
		ms.write_str(lname == null ? string.Empty : lname);
		ms.write_uint(lcarr, 8);
		ms.write_uint(lsex, 8);
		ms.write_uint(llevel, 32);
		ms.write_uint(camp, 8);
		ms.write_uint(curcnt, 8);
	}

	public void readbyte(BitsArray buff)
	{
		tid = buff.read_uint(32);
		ltpid = buff.read_uint(32);
		ldiff = buff.read_uint(32);
		lname = buff.read_str();
		// lcarr, lsex, camp and curcnt travel in 8 bits, so on read each comes back between 0 and
		// 255.
		lcarr = buff.read_uint(8);
		lsex = buff.read_uint(8);
		llevel = buff.read_uint(32);
		camp = buff.read_uint(8);
		curcnt = buff.read_uint(8);
	}
}
