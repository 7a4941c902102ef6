namespace NetSocket.Request
{
	/// <summary>
	/// The open slots (cnt) of the bag (tp 0), the warehouse (1) or the personal shop (2): after the
	/// map entry, and the answer to c2s_mod_pkg_spc.
	/// </summary>
	[MessagePortal(52906)]
	public class s2c_pkg_spc_res : Protocol_base
	{
		public const ushort t_msg_type = 52906;
		public int tp;
		public uint cnt;

		public s2c_pkg_spc_res()
		{
			this.msg_type_ = 52906;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_int(this.tp, 8);
			ms.write_uint(this.cnt, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_int(8);
			this.cnt = buff.read_uint(32);
			return this;
		}
	}
}
