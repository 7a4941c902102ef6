/*
 * Serializes a movement request: the start and target coordinates, start_tm and two flags, all
 * written in a fixed order after the base part and read back in that same order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Moves from frm to to (hundredths).
	/// </summary>
	[MessagePortal(10026)]
	public class c2s_move : Protocol_base
	{
		public const ushort t_msg_type = 10026;
		public uint frm_x;
		public uint frm_y;
		public uint to_x;
		public uint to_y;
		public uint start_tm;
		public bool is_rocker;
		public bool is_skill_move;

		public c2s_move()
		{
			this.msg_type_ = 10026;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// The coordinates are unsigned 32-bit values, so negative positions cannot be sent.
			ms.write_uint(this.frm_x, 32);
			ms.write_uint(this.frm_y, 32);
			ms.write_uint(this.to_x, 32);
			ms.write_uint(this.to_y, 32);
			ms.write_uint(this.start_tm, 32);
			// The two flags follow the five 32-bit values. Swapping is_rocker and is_skill_move
			// here without doing the same in readbyte would exchange their meanings.
			ms.write_bool(this.is_rocker);
			ms.write_bool(this.is_skill_move);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.frm_x = buff.read_uint(32);
			this.frm_y = buff.read_uint(32);
			this.to_x = buff.read_uint(32);
			this.to_y = buff.read_uint(32);
			this.start_tm = buff.read_uint(32);
			this.is_rocker = buff.read_bool();
			this.is_skill_move = buff.read_bool();
			return this;
		}
	}
}
