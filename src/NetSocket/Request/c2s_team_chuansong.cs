namespace NetSocket.Request
{
	/// <summary>
	/// Teleports to teammate cid; answered by s2c_create_team_res (the place to go).
	/// </summary>
	[MessagePortal(10205)]
	public class c2s_team_chuansong : Protocol_base
	{
		public const ushort t_msg_type = 10205;
		public uint cid;

		public c2s_team_chuansong()
		{
			this.msg_type_ = 10205;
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
