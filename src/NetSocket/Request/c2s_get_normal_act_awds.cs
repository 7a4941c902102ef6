/*
 * An activity award claim: 16 bits of type 10250, then actid, d and awdid at 32 bits each, 112
 * bits in all, read back in the same order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Takes award awdid of day d of activity actid (0: every award open).
	/// </summary>
	[MessagePortal(10250)]
	public class c2s_get_normal_act_awds : Protocol_base
	{
		public const ushort t_msg_type = 10250;
		public uint actid;
		public uint d;
		public uint awdid;

		public c2s_get_normal_act_awds()
		{
			this.msg_type_ = 10250;
		}

		public override byte[] writebyte()
		{
			// The base call starts a new ms holding the type, so the fields must be written after
			// it.
			base.writebyte();
			ms.write_uint(this.actid, 32);
			ms.write_uint(this.d, 32);
			ms.write_uint(this.awdid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.actid = buff.read_uint(32);
			this.d = buff.read_uint(32);
			this.awdid = buff.read_uint(32);
			return this;
		}
	}
}
