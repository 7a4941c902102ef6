/*
 * Serializes a new team member's arrival as one team_teammate, which writes and reads its own
 * fields after the base part.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// A player joined the team.
	/// </summary>
	[MessagePortal(50041)]
	public class s2c_add_teammate : Protocol_base
	{
		public const ushort t_msg_type = 50041;
		public team_teammate mate;

		public s2c_add_teammate()
		{
			this.msg_type_ = 50041;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// writebyte expects mate to be assigned. readbyte always creates a new one.
			this.mate.writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.mate = new team_teammate();
			this.mate.readbyte(buff);
			return this;
		}
	}
}
