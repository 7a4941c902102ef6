/*
 * Asks to move to map gto, sent as one 32-bit field after what base.writebyte writes. The
 * constructor stamps type 10003 to match t_msg_type.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Goes through the portal to map gto.
	/// </summary>
	[MessagePortal(10003)]
	public class c2s_begin_change_map : Protocol_base
	{
		public const ushort t_msg_type = 10003;
		public uint gto;

		public c2s_begin_change_map()
		{
			this.msg_type_ = 10003;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.gto, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.gto = buff.read_uint(32);
			return this;
		}
	}
}
