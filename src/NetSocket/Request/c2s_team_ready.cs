namespace NetSocket.Request
{
	/// <summary>
	/// The team's ready check, by tp: 1 the leader starts it for level ltpid at difficulty diff,
	/// 2 member cid (0: the sender) is ready, 3 the sender refuses or cancels it.
	/// </summary>
	[MessagePortal(10055)]
	public class c2s_team_ready : Protocol_base
	{
		public const ushort t_msg_type = 10055;
		public uint tp;
		public uint ltpid;
		public uint diff;
		public uint cid;

		public c2s_team_ready()
		{
			this.msg_type_ = 10055;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 8);
			ms.write_uint(this.ltpid, 32);
			ms.write_uint(this.diff, 8);
			ms.write_uint(this.cid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(8);
			this.ltpid = buff.read_uint(32);
			this.diff = buff.read_uint(8);
			this.cid = buff.read_uint(32);
			return this;
		}
	}
}
