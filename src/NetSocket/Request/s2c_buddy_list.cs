/*
 * Serializes one relation list: writebyte emits the list type in 8 bits, then a 16-bit entry count
 * and each msg_buddy, and readbyte rebuilds them in that order.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// One relation list of the player (type 1 friends, 2 enemies, 3 blocked), the answer to
	/// c2s_get_buddy.
	/// </summary>
	[MessagePortal(50039)]
	public class s2c_buddy_list : Protocol_base
	{
		public const ushort t_msg_type = 50039;
		public uint type;
		public List<msg_buddy> buddys;

		public s2c_buddy_list()
		{
			this.msg_type_ = 50039;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.type, 8);
			// A null list is sent as count 0, so the reader gets an empty list rather than null;
			// the 16-bit field caps the count at 65535.
			ms.write_uint(this.buddys == null ? 0u : (uint)this.buddys.Count, 16);
			for (int i = 0; this.buddys != null && i < this.buddys.Count; i++)
				this.buddys[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.type = buff.read_uint(8);
			this.buddys = new List<msg_buddy>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_buddy e = new msg_buddy();
				e.readbyte(buff);
				this.buddys.Add(e);
			}
			return this;
		}
	}
}
