/*
 * Reads and writes one mail into a BitsArray owned by the enclosing message, with no header of its
 * own: five 32-bit values, two strings, tm, itms_cnt, then an optional attachment block.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// One mail of the list. Written and read inside the messages that carry it.
	/// </summary>
	public class mails
	{
		public uint id;
		public uint tp;
		public uint flag;
		public uint frmcid;
		public uint glbmail;
		public string title;
		public string msg;
		public uint tm;
		public uint itms_cnt;
		public mails_itm itm;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(id, 32);
			ms.write_uint(tp, 32);
			ms.write_uint(flag, 32);
			ms.write_uint(frmcid, 32);
			ms.write_uint(glbmail, 32);
			// A null title or msg goes out as an empty string, so write_str never receives null.
			ms.write_str(title == null ? string.Empty : title);
			ms.write_str(msg == null ? string.Empty : msg);
			ms.write_uint(tm, 32);
			ms.write_uint(itms_cnt, 32);
			// A presence flag comes before the attachment block. readbyte first resets itm to null
			// and builds a new one only when that flag is set.
			ms.write_bool(itm != null);
			if (itm != null)
				itm.writebyte(ms);
		}

		public void readbyte(BitsArray buff)
		{
			id = buff.read_uint(32);
			tp = buff.read_uint(32);
			flag = buff.read_uint(32);
			frmcid = buff.read_uint(32);
			glbmail = buff.read_uint(32);
			title = buff.read_str();
			msg = buff.read_str();
			tm = buff.read_uint(32);
			itms_cnt = buff.read_uint(32);
			itm = null;
			if (buff.read_bool())
			{
				itm = new mails_itm();
				itm.readbyte(buff);
			}
		}
	}
}
