/*
 * Sends the member cid and the office clanc as two 32-bit fields, cid first, after what
 * base.writebyte writes.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Gives member cid the office clanc.
	/// </summary>
	[MessagePortal(10224)]
	public class c2s_change_ply_clanc : Protocol_base
	{
		public const ushort t_msg_type = 10224;
		public uint cid;
		public uint clanc;

		public c2s_change_ply_clanc()
		{
			this.msg_type_ = 10224;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			ms.write_uint(this.clanc, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			this.clanc = buff.read_uint(32);
			return this;
		}
	}
}
