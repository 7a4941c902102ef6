namespace NetSocket.Request
{
	/// <summary>
	/// Takes up the last clan invitation.
	/// </summary>
	[MessagePortal(10219)]
	public class c2s_agree_invite_clan : Protocol_base
	{
		public const ushort t_msg_type = 10219;

		public c2s_agree_invite_clan()
		{
			this.msg_type_ = 10219;
		}
	}
}
