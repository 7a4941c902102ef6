/*
 * Builds the server line request, which has no fields, so both directions only run the base class
 * serialization and return this message.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the server lines.
	/// </summary>
	[MessagePortal(10021)]
	public class c2s_get_line_info : Protocol_base
	{
		public const ushort t_msg_type = 10021;

		public c2s_get_line_info()
		{
			this.msg_type_ = 10021;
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
