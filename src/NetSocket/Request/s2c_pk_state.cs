/*
 * Reports one unit's new mode as a 32-bit iid followed by an 8-bit state value.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// A player's (sprite iid) PK mode changed.
	/// </summary>
	[MessagePortal(50062)]
	public class s2c_pk_state : Protocol_base
	{
		public const ushort t_msg_type = 50062;
		public uint iid;
		public uint pk_state;

		public s2c_pk_state()
		{
			this.msg_type_ = 50062;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.iid, 32);
			ms.write_uint(this.pk_state, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.iid = buff.read_uint(32);
			// Only 8 bits are read for the state, so a received value lies in 0..255.
			this.pk_state = buff.read_uint(8);
			return this;
		}
	}
}
