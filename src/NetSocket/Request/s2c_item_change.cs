/*
 * Encodes the temporary warehouse order as a 16-bit count followed by each itmidx, each encoding
 * itself, and decodes it back into a new list.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Item change; temporary warehouse order.
	/// </summary>
	[MessagePortal(50019)]
	public class s2c_item_change : Protocol_base
	{
		public const ushort t_msg_type = 50019;
		public List<itmidx> temprepoitmidx;

		public s2c_item_change()
		{
			this.msg_type_ = 50019;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// A null list is written as count 0, so a receiver always sees a list, possibly empty.
			ms.write_uint(this.temprepoitmidx == null ? 0u : (uint)this.temprepoitmidx.Count, 16);
			for (int i = 0; this.temprepoitmidx != null && i < this.temprepoitmidx.Count; i++)
				this.temprepoitmidx[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.temprepoitmidx = new List<itmidx>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				itmidx e = new itmidx();
				e.readbyte(buff);
				this.temprepoitmidx.Add(e);
			}
			return this;
		}
	}
}
