namespace NetSocket.Request
{
	/// <summary>
	/// A monster entering view: its template and its sprite id (what skills target and hp changes name). Written and read inside the messages that carry it.
	/// </summary>
	public class monstersC
	{
		public uint mid;
		public uint iid;
		/// <summary>Where it stands, in hundredths of a unit (as the map entry gives the player's place).</summary>
		public uint x;
		public uint y;
		/// <summary>
		/// The looks of a monster drawn as a character (its class and worn equipment ids); null for
		/// a plain monster, and this server sends none.
		/// </summary>
		public ShowInfo showinfo;

		public class ShowInfo
		{
			public uint carr;
			public System.Collections.Generic.List<uint> eqp;
		}

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(mid, 32);
			ms.write_uint(iid, 32);
			ms.write_uint(x, 32);
			ms.write_uint(y, 32);
		}

		public void readbyte(BitsArray buff)
		{
			mid = buff.read_uint(32);
			iid = buff.read_uint(32);
			x = buff.read_uint(32);
			y = buff.read_uint(32);
		}
	}
}
