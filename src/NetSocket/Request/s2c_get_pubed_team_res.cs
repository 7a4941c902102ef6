/*
 * Packs a 16-bit count followed by each team_info's own encoding, and readbyte rebuilds a new list
 * from that count.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Published teams.
	/// </summary>
	[MessagePortal(50016)]
	public class s2c_get_pubed_team_res : Protocol_base
	{
		public const ushort t_msg_type = 50016;
		public List<team_info> teaminfo;

		public s2c_get_pubed_team_res()
		{
			this.msg_type_ = 50016;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// A null teaminfo goes out as zero teams, and the count field holds at most 65535.
			ms.write_uint(this.teaminfo == null ? 0u : (uint)this.teaminfo.Count, 16);
			for (int i = 0; this.teaminfo != null && i < this.teaminfo.Count; i++)
				this.teaminfo[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.teaminfo = new List<team_info>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				team_info e = new team_info();
				// Each entry must consume exactly the bits it wrote, or every later team is
				// misread.
				e.readbyte(buff);
				this.teaminfo.Add(e);
			}
			return this;
		}
	}
}
