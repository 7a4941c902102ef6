/*
 * Sends or reads the camp value as a single 8-bit field after the base header, so only 0 to 255
 * fit.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// The player's camp after a choice (c2s_set_camp).
	/// </summary>
	[MessagePortal(50064)]
	public class s2c_camp_res : Protocol_base
	{
		public const ushort t_msg_type = 50064;
		public uint camp;

		public s2c_camp_res()
		{
			this.msg_type_ = 50064;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.camp, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			// The read width must stay 8 bits to match writebyte.
			this.camp = buff.read_uint(8);
			return this;
		}
	}
}
