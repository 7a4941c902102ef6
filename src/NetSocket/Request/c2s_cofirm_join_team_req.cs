namespace NetSocket.Request
{
	/// <summary>
	/// The leader's answer to player cid's request to join the team.
	/// </summary>
	[MessagePortal(10202)]
	public class c2s_cofirm_join_team_req : Protocol_base
	{
		public const ushort t_msg_type = 10202;
		public uint cid;
		public bool agree;

		public c2s_cofirm_join_team_req()
		{
			this.msg_type_ = 10202;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			ms.write_bool(this.agree);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			this.agree = buff.read_bool();
			return this;
		}
	}
}
