namespace NetSocket.Request
{
	/// <summary>
	/// A member's answer (agree) to the leader's call to enter a level; cid: the member answering.
	/// </summary>
	[MessagePortal(10210)]
	public class c2s_ask_team_back : Protocol_base
	{
		public const ushort t_msg_type = 10210;
		public bool agree;
		public uint cid;

		public c2s_ask_team_back()
		{
			this.msg_type_ = 10210;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_bool(this.agree);
			ms.write_uint(this.cid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.agree = buff.read_bool();
			this.cid = buff.read_uint(32);
			return this;
		}
	}
}
