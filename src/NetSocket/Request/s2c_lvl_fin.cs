namespace NetSocket.Request
{
	/// <summary>
	/// Level finished.
	/// </summary>
	[MessagePortal(50023)]
	public class s2c_lvl_fin : Protocol_base
	{
		public const ushort t_msg_type = 50023;
		public uint ltpid;
		public bool win;

		public s2c_lvl_fin()
		{
			this.msg_type_ = 50023;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.ltpid, 32);
			ms.write_bool(this.win);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.ltpid = buff.read_uint(32);
			this.win = buff.read_bool();
			return this;
		}
	}
}
