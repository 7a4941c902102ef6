/*
 * Sends cid as one 32-bit field after what base.writebyte writes, with type 10017 set in the
 * constructor.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Deletes character cid.
	/// </summary>
	[MessagePortal(10017)]
	public class c2s_delete_char : Protocol_base
	{
		public const ushort t_msg_type = 10017;
		public uint cid;

		public c2s_delete_char()
		{
			this.msg_type_ = 10017;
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
