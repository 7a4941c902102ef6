/*
 * Serializes a buddy-list request whose only field, type, follows the base part and is read back
 * from there.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the buddy list of type.
	/// </summary>
	[MessagePortal(10020)]
	public class c2s_get_buddy : Protocol_base
	{
		public const ushort t_msg_type = 10020;
		public uint type;

		public c2s_get_buddy()
		{
			this.msg_type_ = 10020;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// Only 8 bits are written, so a type above 255 will not read back unchanged.
			ms.write_uint(this.type, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.type = buff.read_uint(8);
			return this;
		}
	}
}
