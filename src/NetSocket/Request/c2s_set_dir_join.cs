namespace NetSocket.Request
{
	/// <summary>
	/// Lets players join the team without the leader's confirmation (dir_join) or not.
	/// </summary>
	[MessagePortal(10206)]
	public class c2s_set_dir_join : Protocol_base
	{
		public const ushort t_msg_type = 10206;
		public bool dir_join;

		public c2s_set_dir_join()
		{
			this.msg_type_ = 10206;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_bool(this.dir_join);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.dir_join = buff.read_bool();
			return this;
		}
	}
}
