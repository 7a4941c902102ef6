namespace NetSocket.Request
{
	/// <summary>
	/// One camp war rank row. Written and read inside the messages that carry it.
	/// </summary>
	public class pt_plys_aryC
	{
		public uint cid;
		public uint camp;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(cid, 32);
			ms.write_uint(camp, 8);
		}

		public void readbyte(BitsArray buff)
		{
			cid = buff.read_uint(32);
			camp = buff.read_uint(8);
		}
	}
}
