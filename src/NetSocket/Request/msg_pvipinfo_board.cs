namespace NetSocket.Request
{
	/// <summary>
	/// One level score board row. Written and read inside the messages that carry it.
	/// </summary>
	public class msg_pvipinfo_board
	{
		public uint cid;
		public uint idx;
		public uint pt;
		public uint sideid;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(cid, 32);
			ms.write_uint(idx, 32);
			ms.write_uint(pt, 32);
			ms.write_uint(sideid, 8);
		}

		public void readbyte(BitsArray buff)
		{
			cid = buff.read_uint(32);
			idx = buff.read_uint(32);
			pt = buff.read_uint(32);
			sideid = buff.read_uint(8);
		}
	}
}
