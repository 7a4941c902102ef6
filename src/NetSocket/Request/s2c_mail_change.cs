namespace NetSocket.Request
{
	/// <summary>
	/// Mail id was deleted (tp 1) or its attachments were taken (tp 2).
	/// </summary>
	[MessagePortal(50059)]
	public class s2c_mail_change : Protocol_base
	{
		public const ushort t_msg_type = 50059;
		public uint tp;
		public uint id;

		public s2c_mail_change()
		{
			this.msg_type_ = 50059;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 8);
			ms.write_uint(this.id, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(8);
			this.id = buff.read_uint(32);
			return this;
		}
	}
}
