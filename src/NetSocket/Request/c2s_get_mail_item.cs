/*
 * Serializes the claim of one mail's attachments. The mail id is the only payload: it is written
 * as 32 bits after the base part and read back from there.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Takes the attachments of mail id.
	/// </summary>
	[MessagePortal(10045)]
	public class c2s_get_mail_item : Protocol_base
	{
		public const ushort t_msg_type = 10045;
		public uint id;

		public c2s_get_mail_item()
		{
			this.msg_type_ = 10045;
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
