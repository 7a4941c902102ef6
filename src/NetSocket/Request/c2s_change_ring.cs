/*
 * Sends ring id as one 32-bit field. MarryData.ChangeRing fills id and sends this message.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Wears marriage ring id.
	/// </summary>
	[MessagePortal(10241)]
	public class c2s_change_ring : Protocol_base
	{
		public const ushort t_msg_type = 10241;
		public uint id;

		public c2s_change_ring()
		{
			this.msg_type_ = 10241;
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
