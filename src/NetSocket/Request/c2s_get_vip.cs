/*
 * A VIP query or award claim: the 16-bit type 10024, then awdtp and lvl at 32 bits each.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// VIP query (awdtp 0) or claim of award awdtp at lvl.
	/// </summary>
	[MessagePortal(10024)]
	public class c2s_get_vip : Protocol_base
	{
		public const ushort t_msg_type = 10024;
		public uint awdtp;
		public uint lvl;

		public c2s_get_vip()
		{
			this.msg_type_ = 10024;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// awdtp comes before lvl here and in readbyte, and changing the order on only one side
			// would swap the two values.
			ms.write_uint(this.awdtp, 32);
			ms.write_uint(this.lvl, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.awdtp = buff.read_uint(32);
			this.lvl = buff.read_uint(32);
			return this;
		}
	}
}
