/*
 * Packs cid and level as two 32-bit unsigned fields after the base header and reads them back in
 * the same order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Detail info change of the own character.
	/// </summary>
	[MessagePortal(50011)]
	public class s2c_detail_info_change : Protocol_base
	{
		/// <summary>
		/// Keep equal to the MessagePortal id and the value the constructor sets.
		/// </summary>
		public const ushort t_msg_type = 50011;
		public uint cid;
		public uint level;

		public s2c_detail_info_change()
		{
			this.msg_type_ = 50011;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			ms.write_uint(this.level, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			this.level = buff.read_uint(32);
			return this;
		}
	}
}
