namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the world level.
	/// </summary>
	[MessagePortal(10255)]
	public class c2s_get_world_lvl : Protocol_base
	{
		public const ushort t_msg_type = 10255;

		public c2s_get_world_lvl()
		{
			this.msg_type_ = 10255;
		}
	}
}
