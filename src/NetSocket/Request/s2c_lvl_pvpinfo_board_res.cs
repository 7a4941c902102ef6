/*
 * Packs the board as a 16-bit count followed by each msg_pvipinfo_board's own encoding, and
 * readbyte rebuilds the entries into a fresh list.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Level PvP score board.
	/// </summary>
	[MessagePortal(50024)]
	public class s2c_lvl_pvpinfo_board_res : Protocol_base
	{
		public const ushort t_msg_type = 50024;
		public List<msg_pvipinfo_board> infos;

		public s2c_lvl_pvpinfo_board_res()
		{
			this.msg_type_ = 50024;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// A null infos list is sent as zero entries, and a received message always has a
			// non-null list.
			ms.write_uint(this.infos == null ? 0u : (uint)this.infos.Count, 16);
			for (int i = 0; this.infos != null && i < this.infos.Count; i++)
				this.infos[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.infos = new List<msg_pvipinfo_board>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_pvipinfo_board e = new msg_pvipinfo_board();
				e.readbyte(buff);
				this.infos.Add(e);
			}
			return this;
		}
	}
}
