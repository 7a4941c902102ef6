namespace NetSocket.Request
{
	/// <summary>
	/// Another player entering view: its sprite id, character, looks (class and sex), level, sides
	/// and place. Written and read inside the messages that carry it.
	/// </summary>
	public class playersC
	{
		public uint iid;
		public uint cid;
		public string name;
		public uint carr;
		public uint sex;
		public uint level;
		public uint camp;
		public uint clanid;
		/// <summary>Where it stands, in hundredths of a unit (as the map entry gives the player's place).</summary>
		public uint x;
		public uint y;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(iid, 32);
			ms.write_uint(cid, 32);
			ms.write_str(name == null ? string.Empty : name);
			ms.write_uint(carr, 8);
			ms.write_uint(sex, 8);
			ms.write_uint(level, 16);
			ms.write_uint(camp, 8);
			ms.write_uint(clanid, 32);
			ms.write_uint(x, 32);
			ms.write_uint(y, 32);
		}

		public void readbyte(BitsArray buff)
		{
			iid = buff.read_uint(32);
			cid = buff.read_uint(32);
			name = buff.read_str();
			carr = buff.read_uint(8);
			sex = buff.read_uint(8);
			level = buff.read_uint(16);
			camp = buff.read_uint(8);
			clanid = buff.read_uint(32);
			x = buff.read_uint(32);
			y = buff.read_uint(32);
		}
	}
}
