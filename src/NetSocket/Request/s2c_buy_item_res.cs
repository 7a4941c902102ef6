/*
 * Packs and unpacks a purchase result as two 32-bit unsigned fields, tpid then cnt, after the base
 * header; both sides must keep this order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// A purchase of cnt of item tpid went through.
	/// </summary>
	[MessagePortal(50050)]
	public class s2c_buy_item_res : Protocol_base
	{
		public const ushort t_msg_type = 50050;
		public uint tpid;
		public uint cnt;

		public s2c_buy_item_res()
		{
			this.msg_type_ = 50050;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tpid, 32);
			ms.write_uint(this.cnt, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tpid = buff.read_uint(32);
			// cnt is read after tpid, and swapping the two reads would silently exchange the
			// values.
			this.cnt = buff.read_uint(32);
			return this;
		}
	}
}
