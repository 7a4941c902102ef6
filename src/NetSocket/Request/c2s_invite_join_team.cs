/*
 * Serializes a team invitation. The invitee cid is the sole 32-bit field after the base part,
 * written and read in the same position.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Invites player cid into the player's team.
	/// </summary>
	[MessagePortal(10047)]
	public class c2s_invite_join_team : Protocol_base
	{
		public const ushort t_msg_type = 10047;
		public uint cid;

		public c2s_invite_join_team()
		{
			this.msg_type_ = 10047;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			return this;
		}
	}
}
