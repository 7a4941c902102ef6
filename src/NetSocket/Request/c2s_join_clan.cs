/*
 * Serializes a clan join request. clanid is written as 32 bits after the base part, and readbyte
 * reads it from that place.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Joins clan clanid.
	/// </summary>
	[MessagePortal(10040)]
	public class c2s_join_clan : Protocol_base
	{
		public const ushort t_msg_type = 10040;
		public uint clanid;

		public c2s_join_clan()
		{
			this.msg_type_ = 10040;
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
