namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the PvP ranking of level ltpid, or (awd) takes its ranking award; answered by s2c_award_res.
	/// </summary>
	[MessagePortal(10235)]
	public class c2s_get_pvp_rank : Protocol_base
	{
		public const ushort t_msg_type = 10235;
		public uint ltpid;
		public bool awd;

		public c2s_get_pvp_rank()
		{
			this.msg_type_ = 10235;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.ltpid, 32);
			ms.write_bool(this.awd);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.ltpid = buff.read_uint(32);
			this.awd = buff.read_bool();
			return this;
		}
	}
}
