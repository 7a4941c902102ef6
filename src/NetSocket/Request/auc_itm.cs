namespace NetSocket.Request
{
	/// <summary>
	/// One auction item. Written and read inside the messages that carry it.
	/// </summary>
	public class auc_itm
	{
		public uint cid;
		public uint yb;
		public BaseItemInfo itm;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(cid, 32);
			ms.write_uint(yb, 32);
			Item.writeOne(ms, itm);
		}

		public void readbyte(BitsArray buff)
		{
			cid = buff.read_uint(32);
			yb = buff.read_uint(32);
			itm = Item.readOne<BaseItemInfo>(buff);
		}
	}
}
