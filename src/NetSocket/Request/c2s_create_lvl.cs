namespace NetSocket.Request
{
	/// <summary>
	/// Creates instance level ltpid.
	/// </summary>
	[MessagePortal(10016)]
	public class c2s_create_lvl : Protocol_base
	{
		public const ushort t_msg_type = 10016;
		public uint ltpid;
		public uint npcid;
		public uint diff_lvl;
		public int cost_tp;
		/// <summary>The ladder level's opponent, by the 0-based rank the client saw (-1 for other levels).</summary>
		public int rank = -1;

		public c2s_create_lvl()
		{
			this.msg_type_ = 10016;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.ltpid, 32);
			ms.write_uint(this.npcid, 32);
			ms.write_uint(this.diff_lvl, 32);
			ms.write_int(this.cost_tp, 32);
			ms.write_int(this.rank, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.ltpid = buff.read_uint(32);
			this.npcid = buff.read_uint(32);
			this.diff_lvl = buff.read_uint(32);
			this.cost_tp = buff.read_int(32);
			this.rank = buff.read_int(32);
			return this;
		}
	}
}
