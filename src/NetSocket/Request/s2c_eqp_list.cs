using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The items the player wears, after a change (c2s_change_eqp), and their forge, gem and soul
	/// level totals (the bag's forge link tips).
	/// </summary>
	[MessagePortal(50056)]
	public class s2c_eqp_list : Protocol_base
	{
		public const ushort t_msg_type = 50056;
		public List<EquipInfo> eqps;
		public uint eqp_flvl_total_lvl;
		public uint eqp_stone_total_lvl;
		public uint eqp_fh_total_lvl;

		public s2c_eqp_list()
		{
			this.msg_type_ = 50056;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			Item.writeList(ms, this.eqps);
			ms.write_uint(this.eqp_flvl_total_lvl, 32);
			ms.write_uint(this.eqp_stone_total_lvl, 32);
			ms.write_uint(this.eqp_fh_total_lvl, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.eqps = Item.readList<EquipInfo>(buff);
			this.eqp_flvl_total_lvl = buff.read_uint(32);
			this.eqp_stone_total_lvl = buff.read_uint(32);
			this.eqp_fh_total_lvl = buff.read_uint(32);
			return this;
		}
	}
}
