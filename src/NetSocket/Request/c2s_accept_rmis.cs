/*
 * Sends task id rmis as one 32-bit field. The constructor sets msg_type_ to 10244, matching
 * t_msg_type and the MessagePortal attribute.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Accepts task rmis of the clan task pool.
	/// </summary>
	[MessagePortal(10244)]
	public class c2s_accept_rmis : Protocol_base
	{
		public const ushort t_msg_type = 10244;
		public uint rmis;

		public c2s_accept_rmis()
		{
			this.msg_type_ = 10244;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.rmis, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.rmis = buff.read_uint(32);
			return this;
		}
	}
}
