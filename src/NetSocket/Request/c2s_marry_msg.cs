namespace NetSocket.Request
{
	/// <summary>
	/// A marriage request by tp: 1 propose to player cid with ring id, 2 agree to cid's proposal, 3 refuse it, 4 raise the bond with spouse cid.
	/// </summary>
	[MessagePortal(10053)]
	public class c2s_marry_msg : Protocol_base
	{
		public const ushort t_msg_type = 10053;
		public uint tp;
		public uint cid;
		public uint id;

		public c2s_marry_msg()
		{
			this.msg_type_ = 10053;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 8);
			ms.write_uint(this.cid, 32);
			ms.write_uint(this.id, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(8);
			this.cid = buff.read_uint(32);
			this.id = buff.read_uint(32);
			return this;
		}
	}
}
