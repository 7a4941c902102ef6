/*
 * Serializes a teammate position lookup. cid is written as 32 bits after the base part, and
 * readbyte reads it from the same spot.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Asks where teammate cid is (to travel there).
	/// </summary>
	[MessagePortal(10056)]
	public class c2s_teammate_pos : Protocol_base
	{
		public const ushort t_msg_type = 10056;
		public uint cid;

		public c2s_teammate_pos()
		{
			this.msg_type_ = 10056;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			return this;
		}
	}
}
