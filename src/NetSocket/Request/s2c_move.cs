/*
 * Carries one unit's move from a start point to an end point plus a start time. The fields are
 * fixed-width 32-bit values, and readbyte consumes them in exactly the order writebyte emits them.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Move of a unit (hundredths).
	/// </summary>
	[MessagePortal(50030)]
	public class s2c_move : Protocol_base
	{
		public const ushort t_msg_type = 50030;
		public uint iid;
		public uint frm_x;
		public uint frm_y;
		public uint to_x;
		public uint to_y;
		public long start_tm;

		public s2c_move()
		{
			this.msg_type_ = 50030;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.iid, 32);
			ms.write_uint(this.frm_x, 32);
			ms.write_uint(this.frm_y, 32);
			ms.write_uint(this.to_x, 32);
			ms.write_uint(this.to_y, 32);
			// The 64-bit start_tm goes out as two 32-bit halves, low half first: 0x100000005
			// writes 5, then 1.
			ms.write_uint((uint)this.start_tm, 32);
			ms.write_uint((uint)(this.start_tm >> 32), 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.iid = buff.read_uint(32);
			this.frm_x = buff.read_uint(32);
			this.frm_y = buff.read_uint(32);
			this.to_x = buff.read_uint(32);
			this.to_y = buff.read_uint(32);
			// Reading the low half as uint keeps it from sign-extending before the high half is
			// ORed in above it.
			this.start_tm = (long)buff.read_uint(32);
			this.start_tm |= (long)buff.read_uint(32) << 32;
			return this;
		}
	}
}
