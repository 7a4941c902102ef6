/*
 * Carries one territory side's office reward: a 32-bit side, then the msg_clanter_office_awd
 * fields, read back in the same order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// The answer to c2s_get_clter_office_awd: the player's office reward of territory side side.
	/// </summary>
	[MessagePortal(52902)]
	public class s2c_clter_office_awd_res : Protocol_base
	{
		public const ushort t_msg_type = 52902;
		public uint side;
		public msg_clanter_office_awd awd;

		public s2c_clter_office_awd_res()
		{
			this.msg_type_ = 52902;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.side, 32);
			this.awd.writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.side = buff.read_uint(32);
			// A fresh award object is built on each read before its fields are filled.
			this.awd = new msg_clanter_office_awd();
			this.awd.readbyte(buff);
			return this;
		}
	}
}
