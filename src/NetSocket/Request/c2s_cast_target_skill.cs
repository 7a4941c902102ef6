/*
 * Sends a targeted cast as five unsigned 32-bit fields: sid, start_tm, to_iid, then x and y. It is
 * laid out like c2s_cast_ground_skill without the trailing angle, under type 10008.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Casts skill sid towards x,y (hundredths) at to_iid.
	/// </summary>
	[MessagePortal(10008)]
	public class c2s_cast_target_skill : Protocol_base
	{
		public const ushort t_msg_type = 10008;
		public uint sid;
		public uint start_tm;
		public uint to_iid;
		public uint x;
		public uint y;

		public c2s_cast_target_skill()
		{
			this.msg_type_ = 10008;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.sid, 32);
			ms.write_uint(this.start_tm, 32);
			ms.write_uint(this.to_iid, 32);
			ms.write_uint(this.x, 32);
			ms.write_uint(this.y, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.sid = buff.read_uint(32);
			this.start_tm = buff.read_uint(32);
			this.to_iid = buff.read_uint(32);
			this.x = buff.read_uint(32);
			this.y = buff.read_uint(32);
			return this;
		}
	}
}
