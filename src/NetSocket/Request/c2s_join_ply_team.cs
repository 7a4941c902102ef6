namespace NetSocket.Request
{
	/// <summary>
	/// Joins the team of player cid (an invitation taken up).
	/// </summary>
	[MessagePortal(10201)]
	public class c2s_join_ply_team : Protocol_base
	{
		public const ushort t_msg_type = 10201;
		public uint cid;

		public c2s_join_ply_team()
		{
			this.msg_type_ = 10201;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			return this;
		}
	}
}
