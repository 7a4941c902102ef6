namespace NetSocket.Request
{
	/// <summary>
	/// Position of an item in the temporary warehouse. Written and read inside the messages that carry it.
	/// </summary>
	public class itmidx
	{
		public uint itemid;
		public uint itemidx;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(itemid, 32);
			ms.write_uint(itemidx, 32);
		}

		public void readbyte(BitsArray buff)
		{
			itemid = buff.read_uint(32);
			itemidx = buff.read_uint(32);
		}
	}
}
