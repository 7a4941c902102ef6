namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the temporary warehouse's items (the answer: s2c_temp_items).
	/// </summary>
	[MessagePortal(10229)]
	public class c2s_temp_get_items : Protocol_base
	{
		public const ushort t_msg_type = 10229;

		public c2s_temp_get_items()
		{
			this.msg_type_ = 10229;
		}
	}
}
