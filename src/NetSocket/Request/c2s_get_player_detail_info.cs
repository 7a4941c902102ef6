namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the full info of the own character cid.
	/// </summary>
	[MessagePortal(10022)]
	public class c2s_get_player_detail_info : Protocol_base
	{
		public const ushort t_msg_type = 10022;
		public uint cid;

		public c2s_get_player_detail_info()
		{
			this.msg_type_ = 10022;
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
