using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Items that came into the bag, and new counts of items already there (count 0: the item
	/// left the bag).
	/// </summary>
	[MessagePortal(50047)]
	public class s2c_bag_change : Protocol_base
	{
		public const ushort t_msg_type = 50047;
		public List<ItemInfo> add;
		public List<msg_itm> mod;

		public s2c_bag_change()
		{
			this.msg_type_ = 50047;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			Item.writeList(ms, this.add);
			ms.write_uint(this.mod == null ? 0u : (uint)this.mod.Count, 16);
			for (int i = 0; this.mod != null && i < this.mod.Count; i++)
				this.mod[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.add = Item.readList<ItemInfo>(buff);
			this.mod = new List<msg_itm>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_itm e = new msg_itm();
				e.readbyte(buff);
				this.mod.Add(e);
			}
			return this;
		}
	}
}
