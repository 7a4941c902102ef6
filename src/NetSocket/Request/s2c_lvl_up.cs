/*
 * Packs iid and level as two 32-bit unsigned fields after the base header, and readbyte restores
 * them in the same order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Level up.
	/// </summary>
	[MessagePortal(50025)]
	public class s2c_lvl_up : Protocol_base
	{
		/// <summary>
		/// Must match the MessagePortal id and the constructor's value.
		/// </summary>
		public const ushort t_msg_type = 50025;
		public uint iid;
		public uint level;

		public s2c_lvl_up()
		{
			this.msg_type_ = 50025;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.iid, 32);
			ms.write_uint(this.level, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.iid = buff.read_uint(32);
			this.level = buff.read_uint(32);
			return this;
		}
	}
}
