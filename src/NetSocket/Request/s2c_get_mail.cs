namespace NetSocket.Request
{
	/// <summary>
	/// One mail.
	/// </summary>
	[MessagePortal(50015)]
	public class s2c_get_mail : Protocol_base
	{
		public const ushort t_msg_type = 50015;
		public uint id;
		public uint flag;
		public uint frmcid;
		public string frmnm;
		public uint glbmail;
		public string title;
		public string msg;
		public uint tm;
		public mails_itm itm;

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
			ms.write_bool(this.itm != null);
			if (this.itm != null)
				this.itm.writebyte(ms);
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
			this.itm = null;
			if (buff.read_bool())
			{
				this.itm = new mails_itm();
				this.itm.readbyte(buff);
			}
			return this;
		}
	}
}
