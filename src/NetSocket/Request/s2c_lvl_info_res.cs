using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The news of the level the player is in, the answer to a level query (c2s_ply_msg): how many
	/// players are in it and how its monsters stand (hp in percent, respawn time).
	/// </summary>
	[MessagePortal(50055)]
	public class s2c_lvl_info_res : Protocol_base
	{
		public const ushort t_msg_type = 50055;
		public uint plynum;
		public List<monC> mons;

		public s2c_lvl_info_res()
		{
			this.msg_type_ = 50055;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.plynum, 16);
			ms.write_uint(this.mons == null ? 0u : (uint)this.mons.Count, 16);
			for (int i = 0; this.mons != null && i < this.mons.Count; i++)
				this.mons[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.plynum = buff.read_uint(16);
			this.mons = new List<monC>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				monC e = new monC();
				e.readbyte(buff);
				this.mons.Add(e);
			}
			return this;
		}
	}
}
