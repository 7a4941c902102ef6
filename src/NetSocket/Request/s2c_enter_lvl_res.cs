namespace NetSocket.Request
{
	/// <summary>
	/// The player entered a level: its template, instance, difficulty and closing time (server
	/// seconds, 0 while it waits for its start). ltpid 0: the player left the level.
	/// </summary>
	[MessagePortal(50046)]
	public class s2c_enter_lvl_res : Protocol_base
	{
		public const ushort t_msg_type = 50046;
		public uint ltpid;
		public uint llid;
		public uint diff;
		public uint end_tm;

		public s2c_enter_lvl_res()
		{
			this.msg_type_ = 50046;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.ltpid, 32);
			ms.write_uint(this.llid, 32);
			ms.write_uint(this.diff, 8);
			ms.write_uint(this.end_tm, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.ltpid = buff.read_uint(32);
			this.llid = buff.read_uint(32);
			this.diff = buff.read_uint(8);
			this.end_tm = buff.read_uint(32);
			return this;
		}
	}
}
