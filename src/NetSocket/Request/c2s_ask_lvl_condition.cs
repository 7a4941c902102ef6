namespace NetSocket.Request
{
	/// <summary>
	/// Asks whether the team meets level ltpid's conditions; failures come back as s2c_lvl_err_msg.
	/// </summary>
	[MessagePortal(10209)]
	public class c2s_ask_lvl_condition : Protocol_base
	{
		public const ushort t_msg_type = 10209;
		public uint ltpid;
		public uint ctop;
		public uint diff;

		public c2s_ask_lvl_condition()
		{
			this.msg_type_ = 10209;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.ltpid, 32);
			ms.write_uint(this.ctop, 32);
			ms.write_uint(this.diff, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.ltpid = buff.read_uint(32);
			this.ctop = buff.read_uint(32);
			this.diff = buff.read_uint(32);
			return this;
		}
	}
}
