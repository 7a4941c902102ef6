/*
 * Serializes another player's full profile: identity, small enumerations, a long run of signed
 * combat stats, two optional msg_edu blocks and an equipment list. There are no field tags, so
 * writebyte and readbyte must list every field in the same order and with the same bit width.
 * Inserting or reordering one stat shifts everything after it. The optional blocks use a presence
 * bit, and the equipment list is delegated to Item.writeList and Item.readList.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Another player's info.
	/// </summary>
	[MessagePortal(50034)]
	public class s2c_query_ply_info_res : Protocol_base
	{
		public const ushort t_msg_type = 50034;
		public uint cid;
		public string name;
		public uint level;
		public uint sex;
		public uint carr;
		public uint carrlvl;
		public uint camp;
		public uint clanid;
		public uint noblv;
		public uint combpt;
		public int hp;
		public int max_hp;
		public int mp;
		public int str;
		public int agi;
		public int con;
		public int inte;
		public int atk;
		public int atk_add;
		public int atk_max;
		public int atk_min;
		public int atk_mul;
		public int atk_rate;
		public int def;
		public int def_mul;
		public int matk;
		public int matk_mul;
		public int matk_rate;
		public int matk_rate_add;
		public int mdef;
		public int mdef_mul;
		public int hp_mul;
		public int exatk;
		public int mexatk;
		public int miss_rate;
		public int mmiss_rate;
		public int mmiss_rate_add;
		public int exper_add;
		public int mexper_add;
		public int direct_add_all_atk;
		public int direct_sub_all_atk_bak;
		public int direct_sub_atker_atk;
		public int direct_sub_def;
		public int extra_add_all_atk_val;
		/// <summary>
		/// Optional; null is encoded as a single false presence bit and no block.
		/// </summary>
		public msg_edu edu_equip;
		public msg_edu edu_weapon;
		public List<EquipInfo> equip;

		public s2c_query_ply_info_res()
		{
			this.msg_type_ = 50034;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			ms.write_str(this.name == null ? string.Empty : this.name);
			ms.write_uint(this.level, 32);
			// sex, carr, carrlvl and camp take only 8 bits each, unlike the 32-bit fields around
			// them, so a reader gets them in 0..255.
			ms.write_uint(this.sex, 8);
			ms.write_uint(this.carr, 8);
			ms.write_uint(this.carrlvl, 8);
			ms.write_uint(this.camp, 8);
			ms.write_uint(this.clanid, 32);
			ms.write_uint(this.noblv, 32);
			ms.write_uint(this.combpt, 32);
			// From here on every stat is a signed 32-bit int, and readbyte uses read_int for the
			// same run, so a negative modifier survives the round trip.
			ms.write_int(this.hp, 32);
			ms.write_int(this.max_hp, 32);
			ms.write_int(this.mp, 32);
			ms.write_int(this.str, 32);
			ms.write_int(this.agi, 32);
			ms.write_int(this.con, 32);
			ms.write_int(this.inte, 32);
			ms.write_int(this.atk, 32);
			ms.write_int(this.atk_add, 32);
			ms.write_int(this.atk_max, 32);
			ms.write_int(this.atk_min, 32);
			ms.write_int(this.atk_mul, 32);
			ms.write_int(this.atk_rate, 32);
			ms.write_int(this.def, 32);
			ms.write_int(this.def_mul, 32);
			ms.write_int(this.matk, 32);
			ms.write_int(this.matk_mul, 32);
			ms.write_int(this.matk_rate, 32);
			ms.write_int(this.matk_rate_add, 32);
			ms.write_int(this.mdef, 32);
			ms.write_int(this.mdef_mul, 32);
			ms.write_int(this.hp_mul, 32);
			ms.write_int(this.exatk, 32);
			ms.write_int(this.mexatk, 32);
			ms.write_int(this.miss_rate, 32);
			ms.write_int(this.mmiss_rate, 32);
			ms.write_int(this.mmiss_rate_add, 32);
			ms.write_int(this.exper_add, 32);
			ms.write_int(this.mexper_add, 32);
			ms.write_int(this.direct_add_all_atk, 32);
			ms.write_int(this.direct_sub_all_atk_bak, 32);
			ms.write_int(this.direct_sub_atker_atk, 32);
			ms.write_int(this.direct_sub_def, 32);
			ms.write_int(this.extra_add_all_atk_val, 32);
			// Each msg_edu block is preceded by one presence bit; null writes only false and skips
			// the block.
			ms.write_bool(this.edu_equip != null);
			if (this.edu_equip != null)
				this.edu_equip.writebyte(ms);
			ms.write_bool(this.edu_weapon != null);
			if (this.edu_weapon != null)
				this.edu_weapon.writebyte(ms);
			// The equipment list's framing is left to Item.writeList, which readbyte pairs with
			// Item.readList<EquipInfo>; the two must agree on its format.
			Item.writeList(ms, this.equip);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			// Reads mirror writebyte one for one; a width mismatch here, such as reading sex as 32
			// bits, would misalign every later field.
			this.cid = buff.read_uint(32);
			this.name = buff.read_str();
			this.level = buff.read_uint(32);
			this.sex = buff.read_uint(8);
			this.carr = buff.read_uint(8);
			this.carrlvl = buff.read_uint(8);
			this.camp = buff.read_uint(8);
			this.clanid = buff.read_uint(32);
			this.noblv = buff.read_uint(32);
			this.combpt = buff.read_uint(32);
			this.hp = buff.read_int(32);
			this.max_hp = buff.read_int(32);
			this.mp = buff.read_int(32);
			this.str = buff.read_int(32);
			this.agi = buff.read_int(32);
			this.con = buff.read_int(32);
			this.inte = buff.read_int(32);
			this.atk = buff.read_int(32);
			this.atk_add = buff.read_int(32);
			this.atk_max = buff.read_int(32);
			this.atk_min = buff.read_int(32);
			this.atk_mul = buff.read_int(32);
			this.atk_rate = buff.read_int(32);
			this.def = buff.read_int(32);
			this.def_mul = buff.read_int(32);
			this.matk = buff.read_int(32);
			this.matk_mul = buff.read_int(32);
			this.matk_rate = buff.read_int(32);
			this.matk_rate_add = buff.read_int(32);
			this.mdef = buff.read_int(32);
			this.mdef_mul = buff.read_int(32);
			this.hp_mul = buff.read_int(32);
			this.exatk = buff.read_int(32);
			this.mexatk = buff.read_int(32);
			this.miss_rate = buff.read_int(32);
			this.mmiss_rate = buff.read_int(32);
			this.mmiss_rate_add = buff.read_int(32);
			this.exper_add = buff.read_int(32);
			this.mexper_add = buff.read_int(32);
			this.direct_add_all_atk = buff.read_int(32);
			this.direct_sub_all_atk_bak = buff.read_int(32);
			this.direct_sub_atker_atk = buff.read_int(32);
			this.direct_sub_def = buff.read_int(32);
			this.extra_add_all_atk_val = buff.read_int(32);
			// edu_equip and edu_weapon are cleared before the presence check, so a reused instance
			// does not keep a block the new message lacks.
			this.edu_equip = null;
			if (buff.read_bool())
			{
				this.edu_equip = new msg_edu();
				this.edu_equip.readbyte(buff);
			}
			this.edu_weapon = null;
			if (buff.read_bool())
			{
				this.edu_weapon = new msg_edu();
				this.edu_weapon.readbyte(buff);
			}
			// The equipment list is replaced wholesale by what Item.readList returns.
			this.equip = Item.readList<EquipInfo>(buff);
			return this;
		}
	}
}
