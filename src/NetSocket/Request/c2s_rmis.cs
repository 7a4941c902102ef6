/*
 * Serializes a repeatable mission request: tp, then rmisarryid, both unsigned 32-bit values after
 * the base part, read back in that same order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Repeatable-mission request tp.
	/// </summary>
	[MessagePortal(10029)]
	public class c2s_rmis : Protocol_base
	{
		public const ushort t_msg_type = 10029;
		public uint tp;
		public uint rmisarryid;

		public c2s_rmis()
		{
			this.msg_type_ = 10029;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 32);
			ms.write_uint(this.rmisarryid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(32);
			this.rmisarryid = buff.read_uint(32);
			return this;
		}
	}
}
