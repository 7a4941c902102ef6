/*
 * Sends misid as one 32-bit field, laid out exactly like c2s_accept_mis but under type 10014.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Commits mission misid.
	/// </summary>
	[MessagePortal(10014)]
	public class c2s_comit_mis : Protocol_base
	{
		public const ushort t_msg_type = 10014;
		public uint misid;

		public c2s_comit_mis()
		{
			this.msg_type_ = 10014;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.misid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.misid = buff.read_uint(32);
			return this;
		}
	}
}
