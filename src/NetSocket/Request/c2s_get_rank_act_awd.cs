/*
 * Serializes a ranking award claim as actid, awdid and the yb flag, in that order after the base
 * part, and readbyte walks the same sequence.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Takes award awdid of ranking activity actid (yb: the gem ranking).
	/// </summary>
	[MessagePortal(10251)]
	public class c2s_get_rank_act_awd : Protocol_base
	{
		public const ushort t_msg_type = 10251;
		public uint actid;
		public uint awdid;
		public bool yb;

		public c2s_get_rank_act_awd()
		{
			this.msg_type_ = 10251;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.actid, 32);
			ms.write_uint(this.awdid, 32);
			// The flag is written last with write_bool, so readbyte must read it only after both
			// 32-bit ids.
			ms.write_bool(this.yb);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.actid = buff.read_uint(32);
			this.awdid = buff.read_uint(32);
			this.yb = buff.read_bool();
			return this;
		}
	}
}
