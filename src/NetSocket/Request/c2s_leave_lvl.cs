namespace NetSocket.Request
{
	/// <summary>
	/// Leaves the level the player is in.
	/// </summary>
	[MessagePortal(10245)]
	public class c2s_leave_lvl : Protocol_base
	{
		public const ushort t_msg_type = 10245;

		public c2s_leave_lvl()
		{
			this.msg_type_ = 10245;
		}
	}
}
