/*
 * Sends the clan join requests as a 16-bit count, then each clan_reqsC in turn; readbyte rebuilds
 * the list from that count, so both methods must keep this order.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The requests to join the player's clan (c2s_get_clan_reqs), sent again when one comes or goes.
	/// </summary>
	[MessagePortal(50602)]
	public class s2c_clan_reqs : Protocol_base
	{
		public const ushort t_msg_type = 50602;
		public List<clan_reqsC> reqs;

		public s2c_clan_reqs()
		{
			this.msg_type_ = 50602;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// A null list is written as count 0 and read back as an empty list.
			ms.write_uint(this.reqs == null ? 0u : (uint)this.reqs.Count, 16);
			for (int i = 0; this.reqs != null && i < this.reqs.Count; i++)
				this.reqs[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.reqs = new List<clan_reqsC>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				clan_reqsC e = new clan_reqsC();
				e.readbyte(buff);
				this.reqs.Add(e);
			}
			return this;
		}
	}
}
