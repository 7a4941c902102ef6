/*
 * Sends activity id actid as a single 32-bit field after what base.writebyte writes, under message
 * type 10249.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the state of activity actid.
	/// </summary>
	[MessagePortal(10249)]
	public class c2s_flush_normal_act : Protocol_base
	{
		public const ushort t_msg_type = 10249;
		public uint actid;

		public c2s_flush_normal_act()
		{
			this.msg_type_ = 10249;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.actid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.actid = buff.read_uint(32);
			return this;
		}
	}
}
