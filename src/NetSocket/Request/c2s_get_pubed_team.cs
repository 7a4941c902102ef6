/*
 * Requests the published teams with an empty payload, so writebyte and readbyte leave everything
 * to the base class and add nothing after it.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the published teams.
	/// </summary>
	[MessagePortal(10046)]
	public class c2s_get_pubed_team : Protocol_base
	{
		public const ushort t_msg_type = 10046;

		public c2s_get_pubed_team()
		{
			this.msg_type_ = 10046;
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
