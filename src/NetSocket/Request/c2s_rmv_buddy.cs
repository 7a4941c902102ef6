/*
 * Serializes a relation removal: the 32-bit cid, then type in only 8 bits, so type must stay
 * within 0 to 255 to survive the round trip.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Takes player cid off the relation list type.
	/// </summary>
	[MessagePortal(10036)]
	public class c2s_rmv_buddy : Protocol_base
	{
		public const ushort t_msg_type = 10036;
		public uint cid;
		public uint type;

		public c2s_rmv_buddy()
		{
			this.msg_type_ = 10036;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			ms.write_uint(this.type, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			this.type = buff.read_uint(8);
			return this;
		}
	}
}
