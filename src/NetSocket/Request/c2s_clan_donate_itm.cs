/*
 * Sends a list of itmsC entries as a 16-bit count, followed by each entry's own bytes.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Gives items to the player's clan.
	/// </summary>
	[MessagePortal(10225)]
	public class c2s_clan_donate_itm : Protocol_base
	{
		public const ushort t_msg_type = 10225;
		public List<itmsC> itms;

		public c2s_clan_donate_itm()
		{
			this.msg_type_ = 10225;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// A null list goes out as a count of zero with no entries after it.
			ms.write_uint(this.itms == null ? 0u : (uint)this.itms.Count, 16);
			for (int i = 0; this.itms != null && i < this.itms.Count; i++)
				this.itms[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.itms = new List<itmsC>();
			// Counts the 16-bit count down to zero, so a count of 0 leaves itms as an empty list
			// rather than null.
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				itmsC e = new itmsC();
				e.readbyte(buff);
				this.itms.Add(e);
			}
			return this;
		}
	}
}
