/*
 * Reads and writes a mail's attachment block in the caller's BitsArray: bndyb and gld as 32-bit
 * values, then the msg_itm and msg_eqp lists, each as a 16-bit count followed by its entries.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The attachments of a mail. Written and read inside the messages that carry it.
	/// </summary>
	public class mails_itm
	{
		public uint bndyb;
		public uint gld;
		public List<msg_itm> itm;
		public List<msg_eqp> eqp;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(bndyb, 32);
			ms.write_uint(gld, 32);
			// A null list is written as count 0, and readbyte always builds new lists, so a null
			// list comes back empty. Each count is limited to 65535.
			ms.write_uint(itm == null ? 0u : (uint)itm.Count, 16);
			for (int i = 0; itm != null && i < itm.Count; i++)
				itm[i].writebyte(ms);
			ms.write_uint(eqp == null ? 0u : (uint)eqp.Count, 16);
			for (int i = 0; eqp != null && i < eqp.Count; i++)
				eqp[i].writebyte(ms);
		}

		public void readbyte(BitsArray buff)
		{
			bndyb = buff.read_uint(32);
			gld = buff.read_uint(32);
			itm = new List<msg_itm>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_itm e = new msg_itm();
				e.readbyte(buff);
				itm.Add(e);
			}
			eqp = new List<msg_eqp>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_eqp e = new msg_eqp();
				e.readbyte(buff);
				eqp.Add(e);
			}
		}
	}
}
