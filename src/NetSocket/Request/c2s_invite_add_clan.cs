/*
 * Serializes a clan invitation whose payload is the invitee's cid, a 32-bit field after the base
 * part that readbyte takes from the same spot.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Invites player cid into the player's clan.
	/// </summary>
	[MessagePortal(10218)]
	public class c2s_invite_add_clan : Protocol_base
	{
		public const ushort t_msg_type = 10218;
		public uint cid;

		public c2s_invite_add_clan()
		{
			this.msg_type_ = 10218;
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
