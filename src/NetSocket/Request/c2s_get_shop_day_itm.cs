namespace NetSocket.Request
{
	/// <summary>
	/// Asks how many of each shop item the player may still buy today.
	/// </summary>
	[MessagePortal(10254)]
	public class c2s_get_shop_day_itm : Protocol_base
	{
		public const ushort t_msg_type = 10254;

		public c2s_get_shop_day_itm()
		{
			this.msg_type_ = 10254;
		}
	}
}
