namespace NetSocket.Request
{
	/// <summary>
	/// Marriage info.
	/// </summary>
	[MessagePortal(50026)]
	public class s2c_marry_res : Protocol_base
	{
		public const ushort t_msg_type = 50026;
		public uint cid;
		public uint id;
		public int lvl;

		public s2c_marry_res()
		{
			this.msg_type_ = 50026;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			ms.write_uint(this.id, 32);
			ms.write_int(this.lvl, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			this.id = buff.read_uint(32);
			this.lvl = buff.read_int(32);
			return this;
		}
	}
}
