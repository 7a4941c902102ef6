namespace NetSocket.Request
{
	/// <summary>
	/// How many more of a shop item (tpid, bought in market mktp) the player may buy today. Written and read inside the messages that carry it.
	/// </summary>
	public class msg_shop_day_itm
	{
		public uint tpid;
		public uint mktp;
		public int left;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(tpid, 32);
			ms.write_uint(mktp, 8);
			ms.write_int(left, 32);
		}

		public void readbyte(BitsArray buff)
		{
			tpid = buff.read_uint(32);
			mktp = buff.read_uint(8);
			left = buff.read_int(32);
		}
	}
}
