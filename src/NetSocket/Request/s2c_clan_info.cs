/*
 * Encodes the player's clan block: a 32-bit clanid, then, only when clanid is nonzero,
 * clan_base_info, a 16-bit count of clan_plysC entries and the self_clan_infoC; readbyte takes the
 * same branch.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The player's clan (clanid 0: the player is in none now): its level and points, its members,
	/// and the player's own standing in it.
	/// </summary>
	[MessagePortal(50051)]
	public class s2c_clan_info : Protocol_base
	{
		public const ushort t_msg_type = 50051;
		public uint clanid;
		public clan_base_info info;
		public List<clan_plysC> plys;
		public self_clan_infoC self;

		public s2c_clan_info()
		{
			this.msg_type_ = 50051;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.clanid, 32);
			// For a nonzero clanid, info and self are written unchecked, so both must be set.
			if (this.clanid == 0)
				return ms.OutByte();
			this.info.writebyte(ms);
			ms.write_uint(this.plys == null ? 0u : (uint)this.plys.Count, 16);
			for (int i = 0; this.plys != null && i < this.plys.Count; i++)
				this.plys[i].writebyte(ms);
			this.self.writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.clanid = buff.read_uint(32);
			// On this path info, plys and self are not assigned and keep whatever the instance
			// held.
			if (this.clanid == 0)
				return this;
			this.info = new clan_base_info();
			this.info.readbyte(buff);
			this.plys = new List<clan_plysC>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				clan_plysC e = new clan_plysC();
				e.readbyte(buff);
				this.plys.Add(e);
			}
			this.self = new self_clan_infoC();
			this.self.readbyte(buff);
			return this;
		}
	}
}
