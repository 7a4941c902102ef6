/*
 * Holds one character's fields and packs them into, or unpacks them from, a BitsArray in a fixed
 * order with fixed bit widths.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// One character of the account. Written and read inside the messages that carry it.
	/// </summary>
	public class CharInfo
	{
		public int cid;
		public string name;
		public ushort carr;
		public ushort sex;
		public uint camp;
		public ushort lvl;
		public ushort clvl;
		public uint crtm;
		public uint letm;
		public uint last;

		/// <summary>
		/// readbyte must read the same fields in the same order and widths: cid signed in 32 bits,
		/// carr, sex and camp in 8, lvl and clvl in 16, and the last three in 32. A null name goes
		/// out empty.
		/// </summary>
		public void writebyte(BitsArray ms)
		{
			ms.write_int(cid, 32);
			ms.write_str(name == null ? string.Empty : name);
			ms.write_uint((uint)carr, 8);
			ms.write_uint((uint)sex, 8);
			ms.write_uint(camp, 8);
			ms.write_uint((uint)lvl, 16);
			ms.write_uint((uint)clvl, 16);
			ms.write_uint(crtm, 32);
			ms.write_uint(letm, 32);
			ms.write_uint(last, 32);
		}

		public void readbyte(BitsArray buff)
		{
			cid = buff.read_int(32);
			name = buff.read_str();
			carr = (ushort)buff.read_uint(8);
			sex = (ushort)buff.read_uint(8);
			camp = buff.read_uint(8);
			lvl = (ushort)buff.read_uint(16);
			clvl = (ushort)buff.read_uint(16);
			crtm = buff.read_uint(32);
			letm = buff.read_uint(32);
			last = buff.read_uint(32);
		}
	}
}
