/*
 * Sends the donation as gold, then yb, both unsigned 32-bit, after what base.writebyte writes.
 * readbyte reads them back in that order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Gives gold and gems to the player's clan.
	/// </summary>
	[MessagePortal(10041)]
	public class c2s_clan_donate : Protocol_base
	{
		public const ushort t_msg_type = 10041;
		public uint gold;
		public uint yb;

		public c2s_clan_donate()
		{
			this.msg_type_ = 10041;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.gold, 32);
			ms.write_uint(this.yb, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.gold = buff.read_uint(32);
			this.yb = buff.read_uint(32);
			return this;
		}
	}
}
