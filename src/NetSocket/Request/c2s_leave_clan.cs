/*
 * Builds the clan leave request, which carries no fields, so writebyte and readbyte only run the
 * base class step.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Leaves the player's clan.
	/// </summary>
	[MessagePortal(10048)]
	public class c2s_leave_clan : Protocol_base
	{
		public const ushort t_msg_type = 10048;

		public c2s_leave_clan()
		{
			this.msg_type_ = 10048;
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
