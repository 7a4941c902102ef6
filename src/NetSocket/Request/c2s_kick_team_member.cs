/*
 * Serializes a team kick. The member's cid is written as 32 bits after the base part, and readbyte
 * reads it back from the same spot.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Puts member cid out of the team.
	/// </summary>
	[MessagePortal(10204)]
	public class c2s_kick_team_member : Protocol_base
	{
		public const ushort t_msg_type = 10204;
		public uint cid;

		public c2s_kick_team_member()
		{
			this.msg_type_ = 10204;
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
