/*
 * Serializes a generic player message as seven 32-bit fields after the base part: the signed tp
 * followed by six unsigned values, in the order readbyte reads them.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Generic player message of type tp/subtp.
	/// </summary>
	[MessagePortal(10027)]
	public class c2s_ply_msg : Protocol_base
	{
		public const ushort t_msg_type = 10027;
		public int tp;
		public uint subtp;
		public uint id;
		public uint level;
		public uint add_time_id;
		public uint buy_cnt;
		public uint self_level_iid;

		public c2s_ply_msg()
		{
			this.msg_type_ = 10027;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// tp is the only signed field, so it uses write_int and read_int. Every field is sent
			// whatever tp and subtp hold, so fields left unset still take 32 bits each.
			ms.write_int(this.tp, 32);
			ms.write_uint(this.subtp, 32);
			ms.write_uint(this.id, 32);
			ms.write_uint(this.level, 32);
			ms.write_uint(this.add_time_id, 32);
			ms.write_uint(this.buy_cnt, 32);
			ms.write_uint(this.self_level_iid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_int(32);
			this.subtp = buff.read_uint(32);
			this.id = buff.read_uint(32);
			this.level = buff.read_uint(32);
			this.add_time_id = buff.read_uint(32);
			this.buy_cnt = buff.read_uint(32);
			this.self_level_iid = buff.read_uint(32);
			return this;
		}
	}
}
