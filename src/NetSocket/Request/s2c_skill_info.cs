/*
 * Sends the skill list as a 16-bit count followed by each skillsInfo's own encoding; readbyte
 * builds one skillsInfo per counted entry.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The player's skills and their levels, the answer to c2s_get_skill_info.
	/// </summary>
	[MessagePortal(50044)]
	public class s2c_skill_info : Protocol_base
	{
		public const ushort t_msg_type = 50044;
		public List<skillsInfo> skills;

		public s2c_skill_info()
		{
			this.msg_type_ = 50044;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// When skills is null the count is 0 and no entries follow, yet the reader still ends
			// with an empty, non-null list.
			ms.write_uint(this.skills == null ? 0u : (uint)this.skills.Count, 16);
			for (int i = 0; this.skills != null && i < this.skills.Count; i++)
				this.skills[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.skills = new List<skillsInfo>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				skillsInfo e = new skillsInfo();
				e.readbyte(buff);
				this.skills.Add(e);
			}
			return this;
		}
	}
}
