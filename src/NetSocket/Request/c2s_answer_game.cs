namespace NetSocket.Request
{
	/// <summary>
	/// Quiz request tp for round type: its state, its start, answer to question qid, its reward, the time reset.
	/// </summary>
	[MessagePortal(10253)]
	public class c2s_answer_game : Protocol_base
	{
		public const ushort t_msg_type = 10253;
		public const uint TP_INIT = 1;
		public const uint TP_START = 2;
		public const uint TP_TEST = 3;
		public const uint TP_AWARD = 4;
		public const uint TP_RESET_TIME = 5;
		public uint tp;
		public int type;
		public uint qid;
		public uint answer;

		public c2s_answer_game()
		{
			this.msg_type_ = 10253;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 32);
			ms.write_int(this.type, 8);
			ms.write_uint(this.qid, 32);
			ms.write_uint(this.answer, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(32);
			this.type = buff.read_int(8);
			this.qid = buff.read_uint(32);
			this.answer = buff.read_uint(32);
			return this;
		}
	}
}
