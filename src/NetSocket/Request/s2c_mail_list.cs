/*
 * Encodes the mailbox as a 16-bit count of mails entries, each writing and reading itself, so the
 * list holds at most 65535 mails per message.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The whole mailbox (headers with their attachments).
	/// </summary>
	[MessagePortal(50058)]
	public class s2c_mail_list : Protocol_base
	{
		public const ushort t_msg_type = 50058;
		public List<mails> mails;

		public s2c_mail_list()
		{
			this.msg_type_ = 50058;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// A null mails list is written as count 0, and readbyte always creates a new list,
			// which is empty in that case.
			ms.write_uint(this.mails == null ? 0u : (uint)this.mails.Count, 16);
			for (int i = 0; this.mails != null && i < this.mails.Count; i++)
				this.mails[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.mails = new List<mails>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				mails e = new mails();
				e.readbyte(buff);
				this.mails.Add(e);
			}
			return this;
		}
	}
}
