/*
 * Sends the own current and maximum HP and MP as four signed 32-bit ints, read back in the same
 * order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Own attribute change.
	/// </summary>
	[MessagePortal(50036)]
	public class s2c_self_attchange : Protocol_base
	{
		public const ushort t_msg_type = 50036;
		public int hp;
		public int max_hp;
		public int mp;
		public int max_mp;

		public s2c_self_attchange()
		{
			this.msg_type_ = 50036;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_int(this.hp, 32);
			ms.write_int(this.max_hp, 32);
			ms.write_int(this.mp, 32);
			ms.write_int(this.max_mp, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			// Every field is overwritten on each read, so a reused instance carries nothing from
			// the previous message.
			this.hp = buff.read_int(32);
			this.max_hp = buff.read_int(32);
			this.mp = buff.read_int(32);
			this.max_mp = buff.read_int(32);
			return this;
		}
	}
}
