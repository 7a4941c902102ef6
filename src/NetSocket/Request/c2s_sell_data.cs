/*
 * Requests the bundles on sale with no payload, so writebyte and readbyte only run the base class
 * step.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the bundles on sale.
	/// </summary>
	[MessagePortal(10031)]
	public class c2s_sell_data : Protocol_base
	{
		public const ushort t_msg_type = 10031;

		public c2s_sell_data()
		{
			this.msg_type_ = 10031;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			return this;
		}
	}
}
