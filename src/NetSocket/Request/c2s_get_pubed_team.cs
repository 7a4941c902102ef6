namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the published teams; answered by s2c_get_pubed_team_res.
	/// </summary>
	[MessagePortal(10054)]
	public class c2s_get_pubed_team : Protocol_base
	{
		public const ushort t_msg_type = 10054;

		public c2s_get_pubed_team()
		{
			this.msg_type_ = 10054;
		}
	}
}
