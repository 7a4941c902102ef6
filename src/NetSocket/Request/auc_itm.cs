namespace NetSocket.Request
{
	/// <summary>
	/// One auction item. Written and read inside the messages that carry it.
	/// </summary>
	public class auc_itm
	{
		public uint cid;
		public uint yb;
		public msg_itm itm;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(cid, 32);
			ms.write_uint(yb, 32);
			ms.write_bool(itm != null);
			if (itm != null)
				itm.writebyte(ms);
		}

		public void readbyte(BitsArray buff)
		{
			cid = buff.read_uint(32);
			yb = buff.read_uint(32);
			itm = null;
			if (buff.read_bool())
			{
				itm = new msg_itm();
				itm.readbyte(buff);
			}
		}
	}
}
