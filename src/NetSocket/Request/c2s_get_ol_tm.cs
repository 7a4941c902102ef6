namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the player's online time (the online-time rewards).
	/// </summary>
	[MessagePortal(10237)]
	public class c2s_get_ol_tm : Protocol_base
	{
		public const ushort t_msg_type = 10237;

		public c2s_get_ol_tm()
		{
			this.msg_type_ = 10237;
		}
	}
}
