namespace NetSocket.Request
{
	/// <summary>
	/// Quiz request tp for round type: its state, its start, its reward, the time reset (answers go as c2s_answer).
	/// </summary>
	[MessagePortal(10253)]
	public class c2s_answer_game : Protocol_base
	{
		public const ushort t_msg_type = 10253;
		public const uint TP_INIT = 1;
		public const uint TP_START = 2;
		public const uint TP_AWARD = 3;
		public const uint TP_RESET_TIME = 4;
		public uint tp;
		public int type;

		public c2s_answer_game()
		{
			this.msg_type_ = 10253;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 32);
			ms.write_int(this.type, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(32);
			this.type = buff.read_int(8);
			return this;
		}
	}
}
