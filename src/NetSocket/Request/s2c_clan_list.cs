/*
 * Packs the clan list as a 16-bit count followed by each clan_listC's own encoding, and unpacks it
 * the same way.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The clans, the answer to c2s_get_clan_list.
	/// </summary>
	[MessagePortal(50601)]
	public class s2c_clan_list : Protocol_base
	{
		public const ushort t_msg_type = 50601;
		public List<clan_listC> clans;

		public s2c_clan_list()
		{
			this.msg_type_ = 50601;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// Null clans are sent as zero entries; readbyte always returns a non-null list, which
			// is empty in that case.
			ms.write_uint(this.clans == null ? 0u : (uint)this.clans.Count, 16);
			for (int i = 0; this.clans != null && i < this.clans.Count; i++)
				this.clans[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.clans = new List<clan_listC>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				clan_listC e = new clan_listC();
				e.readbyte(buff);
				this.clans.Add(e);
			}
			return this;
		}
	}
}
