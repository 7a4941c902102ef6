namespace NetSocket.Request
{
	/// <summary>
	/// Takes the award of the cards of type tp.
	/// </summary>
	[MessagePortal(10259)]
	public class c2s_get_card_awd : Protocol_base
	{
		public const ushort t_msg_type = 10259;
		public uint tp;

		public c2s_get_card_awd()
		{
			this.msg_type_ = 10259;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(32);
			return this;
		}
	}
}
