/*
 * Sends the suggested players as a 16-bit count followed by each msg_buddy entry in order;
 * readbyte rebuilds them into a fresh list.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The players suggested as new friends, the answer to c2s_get_recommend_buddy.
	/// </summary>
	[MessagePortal(50202)]
	public class s2c_recommend_buddy : Protocol_base
	{
		public const ushort t_msg_type = 50202;
		public List<msg_buddy> buddys;

		public s2c_recommend_buddy()
		{
			this.msg_type_ = 50202;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// A null list is written as count 0, and reading always yields a non-null, possibly
			// empty list.
			ms.write_uint(this.buddys == null ? 0u : (uint)this.buddys.Count, 16);
			for (int i = 0; this.buddys != null && i < this.buddys.Count; i++)
				this.buddys[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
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
