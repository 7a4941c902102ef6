/*
 * Sends only tp, as a signed 8-bit field after what base.writebyte writes, so its value must fall
 * in -128 to 127.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Board-game (dice) request tp.
	/// </summary>
	[MessagePortal(10258)]
	public class c2s_chess : Protocol_base
	{
		public const ushort t_msg_type = 10258;
		public int tp;

		public c2s_chess()
		{
			this.msg_type_ = 10258;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_int(this.tp, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_int(8);
			return this;
		}
	}
}
