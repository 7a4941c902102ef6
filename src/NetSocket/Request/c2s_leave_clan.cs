namespace NetSocket.Request
{
	/// <summary>
	/// Leaves the player's clan.
	/// </summary>
	[MessagePortal(10061)]
	public class c2s_leave_clan : Protocol_base
	{
		public const ushort t_msg_type = 10061;

		public c2s_leave_clan()
		{
			this.msg_type_ = 10061;
		}
	}
}
