/*
 * Serializes a camp choice as two 8-bit fields after the base part, camp then random. Each must
 * fit 0 to 255, and readbyte reads them in that order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Joins camp (CAMP_SIDE 1 or 2; random 1 when the game picked it).
	/// </summary>
	[MessagePortal(10054)]
	public class c2s_set_camp : Protocol_base
	{
		public const ushort t_msg_type = 10054;
		public uint camp;
		public uint random;

		public c2s_set_camp()
		{
			this.msg_type_ = 10054;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.camp, 8);
			ms.write_uint(this.random, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.camp = buff.read_uint(8);
			this.random = buff.read_uint(8);
			return this;
		}
	}
}
