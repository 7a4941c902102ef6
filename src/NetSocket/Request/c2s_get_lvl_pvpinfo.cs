namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the level's score board; answered by s2c_lvl_pvpinfo_board_res.
	/// </summary>
	[MessagePortal(10246)]
	public class c2s_get_lvl_pvpinfo : Protocol_base
	{
		public const ushort t_msg_type = 10246;

		public c2s_get_lvl_pvpinfo()
		{
			this.msg_type_ = 10246;
		}
	}
}
