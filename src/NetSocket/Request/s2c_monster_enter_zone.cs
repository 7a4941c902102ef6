/*
 * Serializes a 16-bit count followed by each monstersC's own encoding, and readbyte rebuilds a new
 * list of that many monsters.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Monsters entering view.
	/// </summary>
	[MessagePortal(50029)]
	public class s2c_monster_enter_zone : Protocol_base
	{
		public const ushort t_msg_type = 50029;
		public List<monstersC> monsters;

		public s2c_monster_enter_zone()
		{
			this.msg_type_ = 50029;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// A null monsters list is sent as count 0, and the 16-bit field limits one message to
			// 65535 monsters.
			ms.write_uint(this.monsters == null ? 0u : (uint)this.monsters.Count, 16);
			for (int i = 0; this.monsters != null && i < this.monsters.Count; i++)
				this.monsters[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.monsters = new List<monstersC>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				monstersC e = new monstersC();
				e.readbyte(buff);
				this.monsters.Add(e);
			}
			return this;
		}
	}
}
