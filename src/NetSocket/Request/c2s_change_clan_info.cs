/*
 * Sends tp, then text, which is written as an empty string when null.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Sets the clan's text of kind tp (notice...).
	/// </summary>
	[MessagePortal(10216)]
	public class c2s_change_clan_info : Protocol_base
	{
		public const ushort t_msg_type = 10216;
		public int tp;
		public string text;

		public c2s_change_clan_info()
		{
			this.msg_type_ = 10216;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// tp is signed and 8 bits wide, so it holds -128 to 127.
			ms.write_int(this.tp, 8);
			ms.write_str(this.text == null ? string.Empty : this.text);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_int(8);
			this.text = buff.read_str();
			return this;
		}
	}
}
