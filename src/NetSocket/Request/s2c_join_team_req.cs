namespace NetSocket.Request
{
	/// <summary>
	/// A player asks to join the leader's team (direct join off): c2s_cofirm_join_team_req answers it.
	/// </summary>
	[MessagePortal(50080)]
	public class s2c_join_team_req : Protocol_base
	{
		public const ushort t_msg_type = 50080;
		public team_join_reqs req;

		public s2c_join_team_req()
		{
			this.msg_type_ = 50080;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			this.req.writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.req = new team_join_reqs();
			this.req.readbyte(buff);
			return this;
		}
	}
}
