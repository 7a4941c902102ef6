/*
 * Carries the team id, leader, member list and ltpid. The member list sits between the fixed
 * fields behind a 16-bit count, so ltpid can only be read after every team_teammate entry has been
 * consumed.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The player's whole team: its id, its leader and its members (tid 0: no team).
	/// </summary>
	[MessagePortal(50040)]
	public class s2c_team_mates : Protocol_base
	{
		public const ushort t_msg_type = 50040;
		public uint tid;
		public uint leader;
		public List<team_teammate> mates;
		/// <summary>The team's dungeon (0: no goal).</summary>
		public uint ltpid;

		public s2c_team_mates()
		{
			this.msg_type_ = 50040;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tid, 32);
			ms.write_uint(this.leader, 32);
			ms.write_uint(this.mates == null ? 0u : (uint)this.mates.Count, 16);
			for (int i = 0; this.mates != null && i < this.mates.Count; i++)
				this.mates[i].writebyte(ms);
			// ltpid comes after the list; moving it before the count on only one side would make
			// the other side read a member's bytes as ltpid.
			ms.write_uint(this.ltpid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tid = buff.read_uint(32);
			this.leader = buff.read_uint(32);
			this.mates = new List<team_teammate>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				team_teammate e = new team_teammate();
				e.readbyte(buff);
				this.mates.Add(e);
			}
			this.ltpid = buff.read_uint(32);
			return this;
		}
	}
}
