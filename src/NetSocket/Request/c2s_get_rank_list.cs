/*
 * A ranking page request: after the 16-bit type 10252 come actid, start and cnt at 32 bits each,
 * and readbyte reads them back in that order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Asks for cnt places of ranking activity actid from the start-th on.
	/// </summary>
	[MessagePortal(10252)]
	public class c2s_get_rank_list : Protocol_base
	{
		public const ushort t_msg_type = 10252;
		public uint actid;
		public uint start;
		public uint cnt;

		public c2s_get_rank_list()
		{
			this.msg_type_ = 10252;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.actid, 32);
			ms.write_uint(this.start, 32);
			ms.write_uint(this.cnt, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			// The base reads the type first, which leaves the buffer at actid.
			base.readbyte(buff);
			this.actid = buff.read_uint(32);
			this.start = buff.read_uint(32);
			this.cnt = buff.read_uint(32);
			return this;
		}
	}
}
