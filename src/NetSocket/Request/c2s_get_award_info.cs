namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the welfare screen's reward list.
	/// </summary>
	[MessagePortal(10236)]
	public class c2s_get_award_info : Protocol_base
	{
		public const ushort t_msg_type = 10236;

		public c2s_get_award_info()
		{
			this.msg_type_ = 10236;
		}
	}
}
