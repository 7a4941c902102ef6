/*
 * Serializes a clan info lookup. The 32-bit clanid follows the base part, and readbyte must take
 * it from that same place to stay aligned.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the info of clan clanid.
	/// </summary>
	[MessagePortal(10212)]
	public class c2s_get_claninfo : Protocol_base
	{
		public const ushort t_msg_type = 10212;
		public uint clanid;

		public c2s_get_claninfo()
		{
			this.msg_type_ = 10212;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.clanid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.clanid = buff.read_uint(32);
			return this;
		}
	}
}
