/*
 * Builds the request for message type 10019, which has no fields, so writebyte and readbyte only
 * run the base class step.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the title list.
	/// </summary>
	[MessagePortal(10019)]
	public class c2s_get_archives_res : Protocol_base
	{
		public const ushort t_msg_type = 10019;

		public c2s_get_archives_res()
		{
			this.msg_type_ = 10019;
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
