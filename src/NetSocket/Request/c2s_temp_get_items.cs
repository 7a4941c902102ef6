namespace NetSocket.Request
{
	/// <summary>
	/// Takes every item out of the temporary warehouse.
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
