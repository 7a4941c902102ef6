/*
 * Sends an auction purchase as three 32-bit fields: the seller cid, itmid and auctp. readbyte
 * reads them back in the same order, so any new field must go at the same spot in both methods.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Buys auction item itmid sold by cid.
	/// </summary>
	[MessagePortal(10004)]
	public class c2s_buy_auc_itm : Protocol_base
	{
		public const ushort t_msg_type = 10004;
		public uint cid;
		public uint itmid;
		public uint auctp;

		public c2s_buy_auc_itm()
		{
			this.msg_type_ = 10004;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			ms.write_uint(this.itmid, 32);
			ms.write_uint(this.auctp, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			this.itmid = buff.read_uint(32);
			this.auctp = buff.read_uint(32);
			return this;
		}
	}
}
