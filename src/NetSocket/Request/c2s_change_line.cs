/*
 * Sends the target line idx as a single 32-bit field after what base.writebyte writes, with type
 * 10010 set in the constructor.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Changes to server line idx.
	/// </summary>
	[MessagePortal(10010)]
	public class c2s_change_line : Protocol_base
	{
		public const ushort t_msg_type = 10010;
		public uint idx;

		public c2s_change_line()
		{
			this.msg_type_ = 10010;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.idx, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.idx = buff.read_uint(32);
			return this;
		}
	}
}
