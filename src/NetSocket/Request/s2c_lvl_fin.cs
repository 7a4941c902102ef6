/*
 * Encodes a level result: a 32-bit ltpid, the win and real_win flags, then a 32-bit close_tm, all
 * read back in the same order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Level finished.
	/// </summary>
	[MessagePortal(50023)]
	public class s2c_lvl_fin : Protocol_base
	{
		public const ushort t_msg_type = 50023;
		public uint ltpid;
		public bool win;
		public bool real_win;
		public uint close_tm;

		public s2c_lvl_fin()
		{
			this.msg_type_ = 50023;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.ltpid, 32);
			ms.write_bool(this.win);
			ms.write_bool(this.real_win);
			ms.write_uint(this.close_tm, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.ltpid = buff.read_uint(32);
			this.win = buff.read_bool();
			// win and real_win are separate flags on the wire; reading them in the other order
			// would swap their meaning.
			this.real_win = buff.read_bool();
			this.close_tm = buff.read_uint(32);
			return this;
		}
	}
}
