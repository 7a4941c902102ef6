/*
 * Serializes one mail: id, flag, frmcid, sender name, glbmail, title, text and tm, then an
 * optional attachment block behind a presence flag. The nested types hold that block: itmC carries
 * bndyb, gld and two lists, itmCC holds id and count pairs, and eqpC holds id and flvl pairs.
 * readbyte walks the same layout and clears itm when the flag is false.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// One mail, with its attachments (itm: bound diamonds, gold, items and equipment).
	/// </summary>
	[MessagePortal(50015)]
	public class s2c_get_mail : Protocol_base
	{
		public const ushort t_msg_type = 50015;
		public class itmCC
		{
			public uint id;
			public uint cnt;
		}
		public class eqpC
		{
			public uint id;
			public uint flvl;
		}
		public class itmC
		{
			public uint bndyb;
			public uint gld;
			public List<s2c_get_mail.itmCC> itm;
			public List<s2c_get_mail.eqpC> eqp;
		}
		public uint id;
		public uint flag;
		public uint frmcid;
		public string frmnm;
		public uint glbmail;
		public string title;
		public string msg;
		public uint tm;
		public s2c_get_mail.itmC itm;

		public s2c_get_mail()
		{
			this.msg_type_ = 50015;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.id, 32);
			ms.write_uint(this.flag, 32);
			ms.write_uint(this.frmcid, 32);
			ms.write_str(this.frmnm == null ? string.Empty : this.frmnm);
			ms.write_uint(this.glbmail, 32);
			ms.write_str(this.title == null ? string.Empty : this.title);
			ms.write_str(this.msg == null ? string.Empty : this.msg);
			ms.write_uint(this.tm, 32);
			// Worked size of the block: with two items and one equipment piece, the stream gets 64
			// bits of bndyb and gld, a 16-bit count, 2 × 64 bits, another 16-bit count and 64
			// bits, so 288 bits after the flag.
			ms.write_bool(this.itm != null);
			if (this.itm != null)
			{
				ms.write_uint(this.itm.bndyb, 32);
				ms.write_uint(this.itm.gld, 32);
				// Each attachment list has its own 16-bit count; a null list is sent as 0 and read
				// back as an empty list.
				ms.write_uint(this.itm.itm == null ? 0u : (uint)this.itm.itm.Count, 16);
				for (int i = 0; this.itm.itm != null && i < this.itm.itm.Count; i++)
				{
					ms.write_uint(this.itm.itm[i].id, 32);
					ms.write_uint(this.itm.itm[i].cnt, 32);
				}
				ms.write_uint(this.itm.eqp == null ? 0u : (uint)this.itm.eqp.Count, 16);
				for (int i = 0; this.itm.eqp != null && i < this.itm.eqp.Count; i++)
				{
					ms.write_uint(this.itm.eqp[i].id, 32);
					ms.write_uint(this.itm.eqp[i].flvl, 32);
				}
			}
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.id = buff.read_uint(32);
			this.flag = buff.read_uint(32);
			this.frmcid = buff.read_uint(32);
			this.frmnm = buff.read_str();
			this.glbmail = buff.read_uint(32);
			this.title = buff.read_str();
			this.msg = buff.read_str();
			this.tm = buff.read_uint(32);
			// itm is reset first so a reused instance does not keep an earlier attachment.
			this.itm = null;
			if (buff.read_bool())
			{
				this.itm = new s2c_get_mail.itmC();
				this.itm.bndyb = buff.read_uint(32);
				this.itm.gld = buff.read_uint(32);
				this.itm.itm = new List<s2c_get_mail.itmCC>();
				for (uint i = buff.read_uint(16); i > 0; i--)
				{
					s2c_get_mail.itmCC e = new s2c_get_mail.itmCC();
					e.id = buff.read_uint(32);
					e.cnt = buff.read_uint(32);
					this.itm.itm.Add(e);
				}
				this.itm.eqp = new List<s2c_get_mail.eqpC>();
				for (uint i = buff.read_uint(16); i > 0; i--)
				{
					s2c_get_mail.eqpC e = new s2c_get_mail.eqpC();
					e.id = buff.read_uint(32);
					e.flvl = buff.read_uint(32);
					this.itm.eqp.Add(e);
				}
			}
			return this;
		}
	}
}
