namespace NetSocket.Request
{
	/// <summary>
	/// Moves item id between the packs (from_tp to to_tp; 0 bag, 1 warehouse) at warehouse NPC npcid (0: the temporary warehouse).
	/// </summary>
	[MessagePortal(10228)]
	public class c2s_trans_repo_itm : Protocol_base
	{
		public const ushort t_msg_type = 10228;
		public uint id;
		public uint npcid;
		public uint from_tp;
		public uint to_tp;

		public c2s_trans_repo_itm()
		{
			this.msg_type_ = 10228;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.id, 32);
			ms.write_uint(this.npcid, 32);
			ms.write_uint(this.from_tp, 32);
			ms.write_uint(this.to_tp, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.id = buff.read_uint(32);
			this.npcid = buff.read_uint(32);
			this.from_tp = buff.read_uint(32);
			this.to_tp = buff.read_uint(32);
			return this;
		}
	}
}
