/*
 * Carries a member's cid, hp, maxhp and level in four 32-bit fields, with hp and maxhp signed and
 * the others unsigned, in one fixed order for both directions.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Team member attribute change.
	/// </summary>
	[MessagePortal(50027)]
	public class s2c_member_att_change : Protocol_base
	{
		public const ushort t_msg_type = 50027;
		public uint cid;
		public int hp;
		public int maxhp;
		public uint level;

		public s2c_member_att_change()
		{
			this.msg_type_ = 50027;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			// Because hp and maxhp are signed, negative values pass unchanged.
			ms.write_int(this.hp, 32);
			ms.write_int(this.maxhp, 32);
			ms.write_uint(this.level, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			this.hp = buff.read_int(32);
			this.maxhp = buff.read_int(32);
			this.level = buff.read_uint(32);
			return this;
		}
	}
}
