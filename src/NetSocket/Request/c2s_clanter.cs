/*
 * Sends tp, then clteid, as two unsigned 32-bit fields after what base.writebyte writes. readbyte
 * reads them back in the same order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Clan territory query tp for territory clteid.
	/// </summary>
	[MessagePortal(10012)]
	public class c2s_clanter : Protocol_base
	{
		public const ushort t_msg_type = 10012;
		public uint tp;
		public uint clteid;

		public c2s_clanter()
		{
			this.msg_type_ = 10012;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 32);
			ms.write_uint(this.clteid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(32);
			this.clteid = buff.read_uint(32);
			return this;
		}
	}
}
