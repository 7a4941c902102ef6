/*
 * Sends mail id as one 32-bit field after what base.writebyte writes, under message type 10044.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Deletes mail id.
	/// </summary>
	[MessagePortal(10044)]
	public class c2s_del_mail : Protocol_base
	{
		public const ushort t_msg_type = 10044;
		public uint id;

		public c2s_del_mail()
		{
			this.msg_type_ = 10044;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.id, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.id = buff.read_uint(32);
			return this;
		}
	}
}
