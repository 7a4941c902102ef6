using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Marriage info: the proposer or spouse (cid), the ring proposed with (id; for a couple the
	/// ring worn) and the bond level (lvl, 0 for a proposal); for a couple the bond's points, the
	/// interactions done today (a bit each, bit i for marrydlg entry i), the ring worn (eqp) and
	/// the couple's log.
	/// </summary>
	[MessagePortal(50026)]
	public class s2c_marry_res : Protocol_base
	{
		public const ushort t_msg_type = 50026;
		public uint cid;
		public uint id;
		public int lvl;
		public uint pt;
		public uint acts;
		public List<EquipInfo> eqp;
		public List<msg_lovers_log> logs;

		public s2c_marry_res()
		{
			this.msg_type_ = 50026;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			ms.write_uint(this.id, 32);
			ms.write_int(this.lvl, 32);
			ms.write_uint(this.pt, 32);
			ms.write_uint(this.acts, 8);
			Item.writeList(ms, this.eqp);
			ms.write_uint(this.logs == null ? 0u : (uint)this.logs.Count, 16);
			for (int i = 0; this.logs != null && i < this.logs.Count; i++)
				this.logs[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			this.id = buff.read_uint(32);
			this.lvl = buff.read_int(32);
			this.pt = buff.read_uint(32);
			this.acts = buff.read_uint(8);
			this.eqp = Item.readList<EquipInfo>(buff);
			this.logs = new List<msg_lovers_log>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_lovers_log e = new msg_lovers_log();
				e.readbyte(buff);
				this.logs.Add(e);
			}
			return this;
		}
	}
}
