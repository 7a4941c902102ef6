/*
 * Sends a quiz answer as qid in 32 bits, followed by answer and type in 8 bits each, after what
 * base.writebyte writes.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Answers quiz question qid with answer (1-4) in round type (1 or 2).
	/// </summary>
	[MessagePortal(10051)]
	public class c2s_answer : Protocol_base
	{
		public const ushort t_msg_type = 10051;
		public uint qid;
		public uint answer;
		public uint type;

		public c2s_answer()
		{
			this.msg_type_ = 10051;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.qid, 32);
			// Both go out in 8 bits, which leaves room for 0–255. readbyte reads them back at that
			// width and in this order.
			ms.write_uint(this.answer, 8);
			ms.write_uint(this.type, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.qid = buff.read_uint(32);
			this.answer = buff.read_uint(8);
			this.type = buff.read_uint(8);
			return this;
		}
	}
}
