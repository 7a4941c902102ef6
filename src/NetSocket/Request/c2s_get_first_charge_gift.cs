namespace NetSocket.Request
{
	/// <summary>
	/// Takes the first-charge gift.
	/// </summary>
	[MessagePortal(10260)]
	public class c2s_get_first_charge_gift : Protocol_base
	{
		public const ushort t_msg_type = 10260;

		public c2s_get_first_charge_gift()
		{
			this.msg_type_ = 10260;
		}
	}
}
