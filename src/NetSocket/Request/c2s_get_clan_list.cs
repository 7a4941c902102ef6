namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the clans a player without one may join (the guild screen's list page).
	/// </summary>
	[MessagePortal(10601)]
	public class c2s_get_clan_list : Protocol_base
	{
		public const ushort t_msg_type = 10601;

		public c2s_get_clan_list()
		{
			this.msg_type_ = 10601;
		}
	}
}
