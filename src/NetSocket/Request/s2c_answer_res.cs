namespace NetSocket.Request
{
	/// <summary>
	/// The outcome of a quiz answer in round type: right (flag 1) or not, and the experience it gave.
	/// </summary>
	[MessagePortal(50061)]
	public class s2c_answer_res : Protocol_base
	{
		public const ushort t_msg_type = 50061;
		public uint type;
		public msg_answer_list ans;

		public s2c_answer_res()
		{
			this.msg_type_ = 50061;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.type, 8);
			this.ans.writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.type = buff.read_uint(8);
			this.ans = new msg_answer_list();
			this.ans.readbyte(buff);
			return this;
		}
	}
}
