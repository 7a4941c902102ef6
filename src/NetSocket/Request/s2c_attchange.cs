/*
 * Serializes a unit's health update: the unsigned iid, then hp and max_hp as signed 32-bit values,
 * read back in the same order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Attribute change of another unit.
	/// </summary>
	[MessagePortal(50002)]
	public class s2c_attchange : Protocol_base
	{
		public const ushort t_msg_type = 50002;
		public uint iid;
		public int hp;
		public int max_hp;

		public s2c_attchange()
		{
			this.msg_type_ = 50002;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.iid, 32);
			// hp and max_hp use write_int and read_int rather than the unsigned calls used for
			// iid, so negative values keep their sign.
			ms.write_int(this.hp, 32);
			ms.write_int(this.max_hp, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.iid = buff.read_uint(32);
			this.hp = buff.read_int(32);
			this.max_hp = buff.read_int(32);
			return this;
		}
	}
}
