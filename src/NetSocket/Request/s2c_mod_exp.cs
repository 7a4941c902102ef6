/*
 * Sends one signed 32-bit exp after the base header and reads it back, so a negative change is
 * carried as is.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Experience change.
	/// </summary>
	[MessagePortal(50028)]
	public class s2c_mod_exp : Protocol_base
	{
		public const ushort t_msg_type = 50028;
		public int exp;

		public s2c_mod_exp()
		{
			this.msg_type_ = 50028;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_int(this.exp, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.exp = buff.read_int(32);
			return this;
		}
	}
}
