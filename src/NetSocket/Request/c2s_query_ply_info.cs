namespace NetSocket.Request
{
	/// <summary>
	/// Asks for another player's details (tp 1: profile with equipment); answered by s2c_query_ply_info_res.
	/// </summary>
	[MessagePortal(10034)]
	public class c2s_query_ply_info : Protocol_base
	{
		public const ushort t_msg_type = 10034;
		public uint cid;
		public int tp;

		public c2s_query_ply_info()
		{
			this.msg_type_ = 10034;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			ms.write_int(this.tp, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			this.tp = buff.read_int(8);
			return this;
		}
	}
}
