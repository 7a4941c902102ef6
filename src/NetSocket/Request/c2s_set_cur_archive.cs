namespace NetSocket.Request
{
	/// <summary>
	/// Shows or hides title archiveid; a request that names only the title (AchivesData.ActiveAchive) puts it on.
	/// </summary>
	[MessagePortal(10032)]
	public class c2s_set_cur_archive : Protocol_base
	{
		public const ushort t_msg_type = 10032;
		public uint archiveid;
		public bool is_active = true;

		public c2s_set_cur_archive()
		{
			this.msg_type_ = 10032;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.archiveid, 32);
			ms.write_bool(this.is_active);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.archiveid = buff.read_uint(32);
			this.is_active = buff.read_bool();
			return this;
		}
	}
}
