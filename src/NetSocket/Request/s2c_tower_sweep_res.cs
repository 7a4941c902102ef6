/*
 * Sends the sweep reward items as a 16-bit count followed by each msg_itm, and readbyte reads them
 * back into a new list.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// A chapter swept: the reward that waits to be claimed.
	/// </summary>
	[MessagePortal(50092)]
	public class s2c_tower_sweep_res : Protocol_base
	{
		public const ushort t_msg_type = 50092;
		public List<msg_itm> itms;

		public s2c_tower_sweep_res()
		{
			this.msg_type_ = 50092;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// A null itms goes out as count 0; after reading, itms is never null, only empty when
			// no rewards came.
			ms.write_uint(this.itms == null ? 0u : (uint)this.itms.Count, 16);
			for (int i = 0; this.itms != null && i < this.itms.Count; i++)
				this.itms[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.itms = new List<msg_itm>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_itm e = new msg_itm();
				e.readbyte(buff);
				this.itms.Add(e);
			}
			return this;
		}
	}
}
