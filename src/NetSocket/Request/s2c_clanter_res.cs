/*
 * Serializes territory data: a 32-bit cltwar_wincnt, then a 16-bit count and that many
 * msg_clanter_show_ply entries, each encoding itself; readbyte reverses the steps in the same
 * order.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Clan territory info.
	/// </summary>
	[MessagePortal(50008)]
	public class s2c_clanter_res : Protocol_base
	{
		public const ushort t_msg_type = 50008;
		public uint cltwar_wincnt;
		public List<msg_clanter_show_ply> show_ply_list;

		public s2c_clanter_res()
		{
			this.msg_type_ = 50008;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cltwar_wincnt, 32);
			// A null list becomes count 0, and with a 16-bit count at most 65535 entries fit in
			// one message.
			ms.write_uint(this.show_ply_list == null ? 0u : (uint)this.show_ply_list.Count, 16);
			for (int i = 0; this.show_ply_list != null && i < this.show_ply_list.Count; i++)
				this.show_ply_list[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cltwar_wincnt = buff.read_uint(32);
			// The list is replaced on every read, so entries never pile up when the instance is
			// reused.
			this.show_ply_list = new List<msg_clanter_show_ply>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_clanter_show_ply e = new msg_clanter_show_ply();
				e.readbyte(buff);
				this.show_ply_list.Add(e);
			}
			return this;
		}
	}
}
