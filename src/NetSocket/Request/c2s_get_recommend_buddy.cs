namespace NetSocket.Request
{
	/// <summary>
	/// Asks for players suggested as new friends.
	/// </summary>
	[MessagePortal(10211)]
	public class c2s_get_recommend_buddy : Protocol_base
	{
		public const ushort t_msg_type = 10211;

		public c2s_get_recommend_buddy()
		{
			this.msg_type_ = 10211;
		}
	}
}
