/*
 * Serializes a clan spending request. tartp is the only field, written as 32 bits after the base
 * part and read back in that position.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Spends clan money for tartp.
	/// </summary>
	[MessagePortal(10033)]
	public class c2s_spend_clan_money : Protocol_base
	{
		public const ushort t_msg_type = 10033;
		public uint tartp;

		public c2s_spend_clan_money()
		{
			this.msg_type_ = 10033;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tartp, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tartp = buff.read_uint(32);
			return this;
		}
	}
}
