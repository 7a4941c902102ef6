namespace NetSocket.Request
{
	/// <summary>
	/// The answer to c2s_worship: the world battle's first player (cid, 0 when there is none).
	/// </summary>
	[MessagePortal(52901)]
	public class s2c_worship_res : Protocol_base
	{
		public const ushort t_msg_type = 52901;
		public uint cid;

		public s2c_worship_res()
		{
			this.msg_type_ = 52901;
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
