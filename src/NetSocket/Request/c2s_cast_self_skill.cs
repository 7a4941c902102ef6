/*
 * Sends a cast as sid, start_tm and to_iid, three 32-bit fields. The constructor sets type 10007
 * to match t_msg_type and the MessagePortal attribute.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Casts skill sid on itself or to_iid.
	/// </summary>
	[MessagePortal(10007)]
	public class c2s_cast_self_skill : Protocol_base
	{
		public const ushort t_msg_type = 10007;
		public uint sid;
		public uint start_tm;
		public uint to_iid;

		public c2s_cast_self_skill()
		{
			this.msg_type_ = 10007;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.sid, 32);
			ms.write_uint(this.start_tm, 32);
			ms.write_uint(this.to_iid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.sid = buff.read_uint(32);
			this.start_tm = buff.read_uint(32);
			this.to_iid = buff.read_uint(32);
			return this;
		}
	}
}
