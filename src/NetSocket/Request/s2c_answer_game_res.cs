using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The quiz's state, the answer to each c2s_answer_game: the answers of rounds 1 and 2, round 2's
	/// seconds left (0 before it starts, -1 once it ended) and the award flag (0: not taken).
	/// </summary>
	[MessagePortal(50253)]
	public class s2c_answer_game_res : Protocol_base
	{
		public const ushort t_msg_type = 50253;
		public List<msg_answer_list> ans1;
		public List<msg_answer_list> ans2;
		public int left;
		public uint award_flag;

		public s2c_answer_game_res()
		{
			this.msg_type_ = 50253;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			Write(this.ans1);
			Write(this.ans2);
			ms.write_int(this.left, 32);
			ms.write_uint(this.award_flag, 8);
			return ms.OutByte();
		}

		void Write(List<msg_answer_list> list)
		{
			ms.write_uint(list == null ? 0u : (uint)list.Count, 16);
			for (int i = 0; list != null && i < list.Count; i++)
				list[i].writebyte(ms);
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.ans1 = Read(buff);
			this.ans2 = Read(buff);
			this.left = buff.read_int(32);
			this.award_flag = buff.read_uint(8);
			return this;
		}

		static List<msg_answer_list> Read(BitsArray buff)
		{
			List<msg_answer_list> list = new List<msg_answer_list>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_answer_list e = new msg_answer_list();
				e.readbyte(buff);
				list.Add(e);
			}
			return list;
		}
	}
}
