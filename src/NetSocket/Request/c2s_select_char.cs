namespace NetSocket.Request
{
	/// <summary>
	/// Selects character cid; the server answers with the map.
	/// </summary>
	[MessagePortal(10030)]
	public class c2s_select_char : Protocol_base
	{
		public const ushort t_msg_type = 10030;
		public uint cid;

		public c2s_select_char()
		{
			this.msg_type_ = 10030;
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
