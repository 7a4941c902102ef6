/*
 * Sends the new team leader's cid as one 32-bit field after what base.writebyte writes, with type
 * 10203 set in the constructor.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Hands the team's lead to member cid.
	/// </summary>
	[MessagePortal(10203)]
	public class c2s_change_team_leader : Protocol_base
	{
		public const ushort t_msg_type = 10203;
		public uint cid;

		public c2s_change_team_leader()
		{
			this.msg_type_ = 10203;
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
