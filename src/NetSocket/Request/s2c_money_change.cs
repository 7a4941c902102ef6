/*
 * Carries the player's gold, gem and bound-gem totals: writebyte and readbyte handle them as three
 * 32-bit fields, in one fixed order, after what the base call writes or reads.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// The player's currencies after a change: gold, gems (yb) and bound gems.
	/// </summary>
	[MessagePortal(50048)]
	public class s2c_money_change : Protocol_base
	{
		public const ushort t_msg_type = 50048;
		public uint gold;
		public uint yb;
		public uint bndyb;

		public s2c_money_change()
		{
			this.msg_type_ = 50048;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.gold, 32);
			ms.write_uint(this.yb, 32);
			ms.write_uint(this.bndyb, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			// The reads must follow the write order exactly, or each total lands in the wrong
			// field.
			this.gold = buff.read_uint(32);
			this.yb = buff.read_uint(32);
			this.bndyb = buff.read_uint(32);
			return this;
		}
	}
}
