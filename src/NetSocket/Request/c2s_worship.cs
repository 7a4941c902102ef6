namespace NetSocket.Request
{
	/// <summary>
	/// Worships the city lord (a daily reward).
	/// </summary>
	[MessagePortal(10248)]
	public class c2s_worship : Protocol_base
	{
		public const ushort t_msg_type = 10248;

		public c2s_worship()
		{
			this.msg_type_ = 10248;
		}
	}
}
