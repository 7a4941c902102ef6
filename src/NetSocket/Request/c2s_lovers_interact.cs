/*
 * Serializes a couple interaction. The interaction id is written as one 32-bit value after the
 * base part, and readbyte restores it from there.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// The couple's interaction id.
	/// </summary>
	[MessagePortal(10242)]
	public class c2s_lovers_interact : Protocol_base
	{
		public const ushort t_msg_type = 10242;
		public uint id;

		public c2s_lovers_interact()
		{
			this.msg_type_ = 10242;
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
