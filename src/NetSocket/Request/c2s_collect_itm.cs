/*
 * Sends the target to_iid as one 32-bit field after what base.writebyte writes, under message type
 * 10013.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Collects the object to_iid.
	/// </summary>
	[MessagePortal(10013)]
	public class c2s_collect_itm : Protocol_base
	{
		public const ushort t_msg_type = 10013;
		public uint to_iid;

		public c2s_collect_itm()
		{
			this.msg_type_ = 10013;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.to_iid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.to_iid = buff.read_uint(32);
			return this;
		}
	}
}
