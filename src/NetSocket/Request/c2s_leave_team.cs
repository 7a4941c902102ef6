/*
 * Builds the team leave request, which carries no fields, so writebyte and readbyte only run the
 * base class step.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Leaves the player's team.
	/// </summary>
	[MessagePortal(10039)]
	public class c2s_leave_team : Protocol_base
	{
		public const ushort t_msg_type = 10039;

		public c2s_leave_team()
		{
			this.msg_type_ = 10039;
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
