namespace NetSocket.Request
{
	/// <summary>
	/// Dissolves the player's clan (its leader only).
	/// </summary>
	[MessagePortal(10214)]
	public class c2s_dismis_clan : Protocol_base
	{
		public const ushort t_msg_type = 10214;

		public c2s_dismis_clan()
		{
			this.msg_type_ = 10214;
		}
	}
}
