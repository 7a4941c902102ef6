namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the requests to join the player's clan.
	/// </summary>
	[MessagePortal(10220)]
	public class c2s_get_clan_reqs : Protocol_base
	{
		public const ushort t_msg_type = 10220;

		public c2s_get_clan_reqs()
		{
			this.msg_type_ = 10220;
		}
	}
}
