/*
 * Packs the entering character's state after the base header: a signed 32-bit res, a 32-bit cid,
 * the name string, carr, sex and camp in 8 bits each, level, exp, gold and yb in 32 bits, and
 * pk_state in 8 bits; readbyte reads the same sequence.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// The selected character entering the world.
	/// </summary>
	[MessagePortal(50020)]
	public class s2c_join_world_res : Protocol_base
	{
		public const ushort t_msg_type = 50020;
		public int res;
		public uint cid;
		public string name;
		public uint carr;
		public uint sex;
		public uint camp;
		public uint level;
		public uint exp;
		public uint gold;
		public uint yb;
		/// <summary>The character's PK mode (0 peace .. 4), as the server holds it.</summary>
		public uint pk_state;

		public s2c_join_world_res()
		{
			this.msg_type_ = 50020;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_int(this.res, 32);
			ms.write_uint(this.cid, 32);
			// A null name is sent as an empty string.
			ms.write_str(this.name == null ? string.Empty : this.name);
			// These three fields take only 8 bits, so values above 255 do not fit.
			ms.write_uint(this.carr, 8);
			ms.write_uint(this.sex, 8);
			ms.write_uint(this.camp, 8);
			ms.write_uint(this.level, 32);
			ms.write_uint(this.exp, 32);
			ms.write_uint(this.gold, 32);
			ms.write_uint(this.yb, 32);
			ms.write_uint(this.pk_state, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.res = buff.read_int(32);
			this.cid = buff.read_uint(32);
			this.name = buff.read_str();
			this.carr = buff.read_uint(8);
			this.sex = buff.read_uint(8);
			this.camp = buff.read_uint(8);
			this.level = buff.read_uint(32);
			this.exp = buff.read_uint(32);
			this.gold = buff.read_uint(32);
			this.yb = buff.read_uint(32);
			this.pk_state = buff.read_uint(8);
			return this;
		}
	}
}
