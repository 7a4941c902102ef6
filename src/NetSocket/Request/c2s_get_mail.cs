namespace NetSocket.Request
{
	/// <summary>
	/// Opens mail id (it is read from then on).
	/// </summary>
	[MessagePortal(10043)]
	public class c2s_get_mail : Protocol_base
	{
		public const ushort t_msg_type = 10043;
		public uint id;

		public c2s_get_mail()
		{
			this.msg_type_ = 10043;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.id, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.id = buff.read_uint(32);
			return this;
		}
	}
}
