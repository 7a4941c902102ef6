/*
 * Serializes a crafting request: recipe, then three msg_modcnts lists (eqps, itms, gems), each
 * sent as a 16-bit count followed by its entries, then count. readbyte mirrors that order and
 * always leaves all three lists non-null.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Crafts recipe count times from the checked equipment, items and gems.
	/// </summary>
	[MessagePortal(10233)]
	public class c2s_itm_merge : Protocol_base
	{
		public const ushort t_msg_type = 10233;
		public uint recipe;
		public List<msg_modcnts> eqps;
		public List<msg_modcnts> itms;
		public List<msg_modcnts> gems;
		public int count;

		public c2s_itm_merge()
		{
			this.msg_type_ = 10233;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.recipe, 32);
			// A null list is sent as count 0, the same as an empty list, and the loop's null test
			// skips its entries. The 16-bit count only carries up to 65535.
			ms.write_uint(this.eqps == null ? 0u : (uint)this.eqps.Count, 16);
			for (int i = 0; this.eqps != null && i < this.eqps.Count; i++)
				this.eqps[i].writebyte(ms);
			ms.write_uint(this.itms == null ? 0u : (uint)this.itms.Count, 16);
			for (int i = 0; this.itms != null && i < this.itms.Count; i++)
				this.itms[i].writebyte(ms);
			ms.write_uint(this.gems == null ? 0u : (uint)this.gems.Count, 16);
			for (int i = 0; this.gems != null && i < this.gems.Count; i++)
				this.gems[i].writebyte(ms);
			// count is written signed with write_int, unlike the unsigned fields before it.
			ms.write_int(this.count, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.recipe = buff.read_uint(32);
			this.eqps = new List<msg_modcnts>();
			// The count read here sets how many entries follow. For example, a count of 2 reads
			// two msg_modcnts before the itms count is read.
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_modcnts e = new msg_modcnts();
				e.readbyte(buff);
				this.eqps.Add(e);
			}
			this.itms = new List<msg_modcnts>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_modcnts e = new msg_modcnts();
				e.readbyte(buff);
				this.itms.Add(e);
			}
			this.gems = new List<msg_modcnts>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_modcnts e = new msg_modcnts();
				e.readbyte(buff);
				this.gems.Add(e);
			}
			this.count = buff.read_int(32);
			return this;
		}
	}
}
