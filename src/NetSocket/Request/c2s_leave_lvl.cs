namespace NetSocket.Request
{
	/// <summary>
	/// Leaves the level the player is in.
	/// </summary>
	[MessagePortal(10094)]
	public class c2s_leave_lvl : Protocol_base
	{
		public const ushort t_msg_type = 10094;

		public c2s_leave_lvl()
		{
			this.msg_type_ = 10094;
		}
	}
}
