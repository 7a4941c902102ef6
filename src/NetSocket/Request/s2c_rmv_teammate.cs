namespace NetSocket.Request
{
	/// <summary>
	/// A member (cid) left the team or was put out of it.
	/// </summary>
	[MessagePortal(50042)]
	public class s2c_rmv_teammate : Protocol_base
	{
		public const ushort t_msg_type = 50042;
		public uint cid;

		public s2c_rmv_teammate()
		{
			this.msg_type_ = 50042;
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
