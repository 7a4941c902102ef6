namespace NetSocket.Request
{
	/// <summary>
	/// Publishes the team on the team list tp for level ltpid at difficulty diff.
	/// </summary>
	[MessagePortal(10208)]
	public class c2s_publish_team : Protocol_base
	{
		public const ushort t_msg_type = 10208;
		public uint tp;
		public uint ltpid;
		public uint diff;

		public c2s_publish_team()
		{
			this.msg_type_ = 10208;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 32);
			ms.write_uint(this.ltpid, 32);
			ms.write_uint(this.diff, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(32);
			this.ltpid = buff.read_uint(32);
			this.diff = buff.read_uint(32);
			return this;
		}
	}
}
