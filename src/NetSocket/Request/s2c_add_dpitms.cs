/*
 * Serializes a batch of new map drops as a 16-bit count followed by each dropItem, which writes
 * and reads its own fields.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// New drops on the map (a monster killed left them at its spot).
	/// </summary>
	[MessagePortal(50228)]
	public class s2c_add_dpitms : Protocol_base
	{
		public const ushort t_msg_type = 50228;
		public List<dropItem> dpitms;

		public s2c_add_dpitms()
		{
			this.msg_type_ = 50228;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// A null dpitms goes out as count 0. readbyte always creates a fresh list, so the
			// received list is empty rather than null.
			ms.write_uint(this.dpitms == null ? 0u : (uint)this.dpitms.Count, 16);
			for (int i = 0; this.dpitms != null && i < this.dpitms.Count; i++)
				this.dpitms[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.dpitms = new List<dropItem>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				dropItem e = new dropItem();
				e.readbyte(buff);
				this.dpitms.Add(e);
			}
			return this;
		}
	}
}
