/*
 * Serializes nor_line as 32 bits, then a 16-bit count and one 32-bit value per entry in line_busy;
 * readbyte rebuilds line_busy from that count.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Server lines: count and load of each.
	/// </summary>
	[MessagePortal(50021)]
	public class s2c_line_info_res : Protocol_base
	{
		public const ushort t_msg_type = 50021;
		public uint nor_line;
		public List<uint> line_busy;

		public s2c_line_info_res()
		{
			this.msg_type_ = 50021;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.nor_line, 32);
			ms.write_uint(this.line_busy == null ? 0u : (uint)this.line_busy.Count, 16);
			// For example, line_busy {5, 0, 9} adds 16 + 3 × 32 = 112 bits after nor_line, while a
			// null list adds only the 16-bit zero count.
			for (int i = 0; this.line_busy != null && i < this.line_busy.Count; i++)
				ms.write_uint(this.line_busy[i], 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.nor_line = buff.read_uint(32);
			this.line_busy = new List<uint>();
			for (uint i = buff.read_uint(16); i > 0; i--)
				this.line_busy.Add(buff.read_uint(32));
			return this;
		}
	}
}
