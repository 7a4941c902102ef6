namespace NetSocket.Request
{
	/// <summary>
	/// Takes up the last clan invitation.
	/// </summary>
	[MessagePortal(10067)]
	public class c2s_agree_invite_clan : Protocol_base
	{
		public const ushort t_msg_type = 10067;

		public c2s_agree_invite_clan()
		{
			this.msg_type_ = 10067;
		}
	}
}
