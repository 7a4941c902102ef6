using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The items the player wears, after a change (c2s_change_eqp).
	/// </summary>
	[MessagePortal(50056)]
	public class s2c_eqp_list : Protocol_base
	{
		public const ushort t_msg_type = 50056;
		public List<EquipInfo> eqps;

		public s2c_eqp_list()
		{
			this.msg_type_ = 50056;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			Item.writeList(ms, this.eqps);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.eqps = Item.readList<EquipInfo>(buff);
			return this;
		}
	}
}
