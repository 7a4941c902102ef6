namespace NetSocket.Request
{
	/// <summary>
	/// A request (of message type tp) was refused with the error code res (a ServerErrorCode key).
	/// </summary>
	[MessagePortal(50049)]
	public class s2c_err_msg : Protocol_base
	{
		public const ushort t_msg_type = 50049;
		public uint tp;
		public int res;

		public s2c_err_msg()
		{
			this.msg_type_ = 50049;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 16);
			ms.write_int(this.res, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(16);
			this.res = buff.read_int(32);
			return this;
		}
	}
}
