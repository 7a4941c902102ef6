/*
 * Serializes the camp war ranking: four 32-bit values (selfidx, side_wincnt, pvp_pt_awdtm,
 * pvp_pt_rnk_tm), then the pt_plys_aryC list and the msg_level_sidept list, each a 16-bit count
 * followed by its entries. readbyte repeats that order and always leaves both lists non-null.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Camp war rank.
	/// </summary>
	[MessagePortal(50003)]
	public class s2c_award_res : Protocol_base
	{
		public const ushort t_msg_type = 50003;
		public uint selfidx;
		public uint side_wincnt;
		public uint pvp_pt_awdtm;
		public uint pvp_pt_rnk_tm;
		public List<pt_plys_aryC> pt_plys_ary;
		public List<msg_level_sidept> side_pt;

		public s2c_award_res()
		{
			this.msg_type_ = 50003;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.selfidx, 32);
			ms.write_uint(this.side_wincnt, 32);
			ms.write_uint(this.pvp_pt_awdtm, 32);
			ms.write_uint(this.pvp_pt_rnk_tm, 32);
			// A null list is written as count 0, and the 16-bit count limits a list to 65535
			// entries. For example, three player rows send a count of 3 and three rows before the
			// side_pt count.
			ms.write_uint(this.pt_plys_ary == null ? 0u : (uint)this.pt_plys_ary.Count, 16);
			for (int i = 0; this.pt_plys_ary != null && i < this.pt_plys_ary.Count; i++)
				this.pt_plys_ary[i].writebyte(ms);
			ms.write_uint(this.side_pt == null ? 0u : (uint)this.side_pt.Count, 16);
			for (int i = 0; this.side_pt != null && i < this.side_pt.Count; i++)
				this.side_pt[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.selfidx = buff.read_uint(32);
			this.side_wincnt = buff.read_uint(32);
			this.pvp_pt_awdtm = buff.read_uint(32);
			this.pvp_pt_rnk_tm = buff.read_uint(32);
			this.pt_plys_ary = new List<pt_plys_aryC>();
			// Each row reads its own fields, so the loop only has to create, fill and add it.
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				pt_plys_aryC e = new pt_plys_aryC();
				e.readbyte(buff);
				this.pt_plys_ary.Add(e);
			}
			this.side_pt = new List<msg_level_sidept>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_level_sidept e = new msg_level_sidept();
				e.readbyte(buff);
				this.side_pt.Add(e);
			}
			return this;
		}
	}
}
