namespace NetSocket.Request
{
	/// <summary>
	/// Opens mail id (glbmail: a mail to all players); answered by s2c_get_mail.
	/// </summary>
	[MessagePortal(10056)]
	public class c2s_get_mail : Protocol_base
	{
		public const ushort t_msg_type = 10056;
		public uint id;
		public uint glbmail;

		public c2s_get_mail()
		{
			this.msg_type_ = 10056;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.id, 32);
			ms.write_uint(this.glbmail, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.id = buff.read_uint(32);
			this.glbmail = buff.read_uint(32);
			return this;
		}
	}
}
