using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The temporary warehouse. Written and read inside the messages that carry it.
	/// </summary>
	public class itemInfo
	{
		public uint maxi;
		public List<ItemInfo> itm;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(maxi, 32);
			Item.writeList(ms, itm);
		}

		public void readbyte(BitsArray buff)
		{
			maxi = buff.read_uint(32);
			itm = Item.readList<ItemInfo>(buff);
		}
	}
}
