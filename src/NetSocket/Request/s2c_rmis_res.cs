/*
 * Returns a task pool's type byte, its id and the mission ids it holds. The ids are raw 32-bit
 * values behind a 16-bit count, so no nested readbyte is involved.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The clan task pool rmisarryid after a refresh (tp 14) or a reset (tp 15): its missions.
	/// </summary>
	[MessagePortal(50052)]
	public class s2c_rmis_res : Protocol_base
	{
		public const ushort t_msg_type = 50052;
		public uint tp;
		public uint rmisarryid;
		public List<uint> misids;

		public s2c_rmis_res()
		{
			this.msg_type_ = 50052;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// tp goes out as 8 bits, so only 0..255 reaches the reader.
			ms.write_uint(this.tp, 8);
			ms.write_uint(this.rmisarryid, 32);
			ms.write_uint(this.misids == null ? 0u : (uint)this.misids.Count, 16);
			// Each id is written as 32 bits right after the count. readbyte reads the count once
			// and loops it down to zero, so a count of 3 yields three ids in send order.
			for (int i = 0; this.misids != null && i < this.misids.Count; i++)
				ms.write_uint(this.misids[i], 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(8);
			this.rmisarryid = buff.read_uint(32);
			this.misids = new List<uint>();
			for (uint i = buff.read_uint(16); i > 0; i--)
				this.misids.Add(buff.read_uint(32));
			return this;
		}
	}
}
