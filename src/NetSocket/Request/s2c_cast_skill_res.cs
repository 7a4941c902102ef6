/*
 * Carries a skill cast outcome as three signed 32-bit values, res, mp_c and agry_c, written and
 * read in that fixed order after the base header.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Skill cast result.
	/// </summary>
	[MessagePortal(50005)]
	public class s2c_cast_skill_res : Protocol_base
	{
		public const ushort t_msg_type = 50005;
		public int res;
		public int mp_c;
		public int agry_c;

		public s2c_cast_skill_res()
		{
			this.msg_type_ = 50005;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// These are signed writes, so negative values survive the round trip.
			ms.write_int(this.res, 32);
			ms.write_int(this.mp_c, 32);
			ms.write_int(this.agry_c, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.res = buff.read_int(32);
			this.mp_c = buff.read_int(32);
			this.agry_c = buff.read_int(32);
			return this;
		}
	}
}
