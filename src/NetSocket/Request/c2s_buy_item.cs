/*
 * Sends a shop purchase as tpid and cnt in 32 bits each, then mktp.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Buys cnt of shop item tpid.
	/// </summary>
	[MessagePortal(10005)]
	public class c2s_buy_item : Protocol_base
	{
		public const ushort t_msg_type = 10005;
		public uint tpid;
		public uint cnt;
		public uint mktp;

		public c2s_buy_item()
		{
			this.msg_type_ = 10005;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tpid, 32);
			ms.write_uint(this.cnt, 32);
			// mktp goes out in 8 bits, so it has room for 0–255, and readbyte reads it back at
			// that width.
			ms.write_uint(this.mktp, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tpid = buff.read_uint(32);
			this.cnt = buff.read_uint(32);
			this.mktp = buff.read_uint(8);
			return this;
		}
	}
}
