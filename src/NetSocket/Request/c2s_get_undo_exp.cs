namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the experience of the days missed.
	/// </summary>
	[MessagePortal(10238)]
	public class c2s_get_undo_exp : Protocol_base
	{
		public const ushort t_msg_type = 10238;

		public c2s_get_undo_exp()
		{
			this.msg_type_ = 10238;
		}
	}
}
