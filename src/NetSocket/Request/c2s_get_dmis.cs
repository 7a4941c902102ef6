namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the daily missions.
	/// </summary>
	[MessagePortal(10239)]
	public class c2s_get_dmis : Protocol_base
	{
		public const ushort t_msg_type = 10239;

		public c2s_get_dmis()
		{
			this.msg_type_ = 10239;
		}
	}
}
