/*
 * Sends the fight log entries as a 16-bit count followed by each entry's own encoding, in list
 * order.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The player's arena fights, the answer to c2s_olarena_msg op 5.
	/// </summary>
	[MessagePortal(50060)]
	public class s2c_olarena_logs : Protocol_base
	{
		public const ushort t_msg_type = 50060;
		public List<msg_olarena_logs> logs;

		public s2c_olarena_logs()
		{
			this.msg_type_ = 50060;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// Null logs go out as count 0, and readbyte then builds an empty list, so a received
			// message never has null logs.
			ms.write_uint(this.logs == null ? 0u : (uint)this.logs.Count, 16);
			for (int i = 0; this.logs != null && i < this.logs.Count; i++)
				this.logs[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.logs = new List<msg_olarena_logs>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_olarena_logs e = new msg_olarena_logs();
				e.readbyte(buff);
				this.logs.Add(e);
			}
			return this;
		}
	}
}
