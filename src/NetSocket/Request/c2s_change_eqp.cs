/*
 * Sends equipment id in 32 bits, followed by the add flag as a bool. readbyte reads them back in
 * that order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Puts on (add) or takes off equipment id.
	/// </summary>
	[MessagePortal(10009)]
	public class c2s_change_eqp : Protocol_base
	{
		public const ushort t_msg_type = 10009;
		public uint id;
		public bool add;

		public c2s_change_eqp()
		{
			this.msg_type_ = 10009;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.id, 32);
			ms.write_bool(this.add);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.id = buff.read_uint(32);
			this.add = buff.read_bool();
			return this;
		}
	}
}
