/*
 * Serializes the bought-bundle records as a 16-bit count followed by each msg_sell_data in order.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Bundles already bought: id and count.
	/// </summary>
	[MessagePortal(50037)]
	public class s2c_sell_data : Protocol_base
	{
		public const ushort t_msg_type = 50037;
		public List<msg_sell_data> data;

		public s2c_sell_data()
		{
			this.msg_type_ = 50037;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// Null data is sent as count 0, and reading always makes a new list, so consumers see
			// an empty list rather than null.
			ms.write_uint(this.data == null ? 0u : (uint)this.data.Count, 16);
			for (int i = 0; this.data != null && i < this.data.Count; i++)
				this.data[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.data = new List<msg_sell_data>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_sell_data e = new msg_sell_data();
				e.readbyte(buff);
				this.data.Add(e);
			}
			return this;
		}
	}
}
