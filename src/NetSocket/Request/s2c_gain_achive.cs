/*
 * Encodes a gained title id and its tm value as two 32-bit unsigned fields, read back in the same
 * order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Title gained.
	/// </summary>
	[MessagePortal(50012)]
	public class s2c_gain_achive : Protocol_base
	{
		/// <summary>
		/// Must match the attribute id and the constructor's assignment.
		/// </summary>
		public const ushort t_msg_type = 50012;
		public uint achive;
		public uint tm;

		public s2c_gain_achive()
		{
			this.msg_type_ = 50012;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.achive, 32);
			ms.write_uint(this.tm, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.achive = buff.read_uint(32);
			this.tm = buff.read_uint(32);
			return this;
		}
	}
}
