namespace NetSocket.Request
{
	/// <summary>
	/// Drop dpid left the map: unit iid picked it up.
	/// </summary>
	[MessagePortal(50227)]
	public class s2c_rmv_dpitm : Protocol_base
	{
		public const ushort t_msg_type = 50227;
		public uint dpid;
		public uint iid;

		public s2c_rmv_dpitm()
		{
			this.msg_type_ = 50227;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.dpid, 32);
			ms.write_uint(this.iid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.dpid = buff.read_uint(32);
			this.iid = buff.read_uint(32);
			return this;
		}
	}
}
