namespace NetSocket.Request
{
	/// <summary>
	/// Raises skill book bkid one level (the first level learns it).
	/// </summary>
	[MessagePortal(10801)]
	public class c2s_book_up : Protocol_base
	{
		public const ushort t_msg_type = 10801;
		public uint bkid;

		public c2s_book_up()
		{
			this.msg_type_ = 10801;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.bkid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.bkid = buff.read_uint(32);
			return this;
		}
	}
}
