namespace NetSocket.Request
{
	/// <summary>
	/// Sets the level (ltpid, chapter ctop, difficulty diff) the team is made for.
	/// </summary>
	[MessagePortal(10207)]
	public class c2s_change_team_type : Protocol_base
	{
		public const ushort t_msg_type = 10207;
		public uint ltpid;
		public uint ctop;
		public uint diff;

		public c2s_change_team_type()
		{
			this.msg_type_ = 10207;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.ltpid, 32);
			ms.write_uint(this.ctop, 32);
			ms.write_uint(this.diff, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.ltpid = buff.read_uint(32);
			this.ctop = buff.read_uint(32);
			this.diff = buff.read_uint(32);
			return this;
		}
	}
}
