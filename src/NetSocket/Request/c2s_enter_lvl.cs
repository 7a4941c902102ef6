/*
 * Sends a level entry as six 32-bit fields in this order: tp, npcid, llid, diff_lvl, cost_tp and
 * buy_enter_lvl.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Enters level llid.
	/// </summary>
	[MessagePortal(10018)]
	public class c2s_enter_lvl : Protocol_base
	{
		public const ushort t_msg_type = 10018;
		public uint tp;
		public uint npcid;
		public uint llid;
		public uint diff_lvl;
		public int cost_tp;
		public uint buy_enter_lvl;

		public c2s_enter_lvl()
		{
			this.msg_type_ = 10018;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 32);
			ms.write_uint(this.npcid, 32);
			ms.write_uint(this.llid, 32);
			ms.write_uint(this.diff_lvl, 32);
			// cost_tp is the only signed field. It is written with write_int and read with
			// read_int at the same width.
			ms.write_int(this.cost_tp, 32);
			ms.write_uint(this.buy_enter_lvl, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(32);
			this.npcid = buff.read_uint(32);
			this.llid = buff.read_uint(32);
			this.diff_lvl = buff.read_uint(32);
			this.cost_tp = buff.read_int(32);
			this.buy_enter_lvl = buff.read_uint(32);
			return this;
		}
	}
}
