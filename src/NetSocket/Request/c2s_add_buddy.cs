namespace NetSocket.Request
{
	/// <summary>
	/// Puts player cid on the relation list type (1 friends, 2 enemies, 3 blocked).
	/// </summary>
	[MessagePortal(10035)]
	public class c2s_add_buddy : Protocol_base
	{
		public const ushort t_msg_type = 10035;
		public uint cid;
		public uint type;

		public c2s_add_buddy()
		{
			this.msg_type_ = 10035;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			ms.write_uint(this.type, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			this.type = buff.read_uint(8);
			return this;
		}
	}
}
